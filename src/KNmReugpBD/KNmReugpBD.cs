/*
 * Exposes a COM object that forwards each Midas.IAppServer and facade call to a sessionful WCF
 * channel of IKNmReugpWCF. It converts COM variants into the object[] shapes the contract expects
 * and turns WCF failures into COMException. Set_Appserver must run first, since it builds the
 * channel the other members use. ProgramLogin keeps its input, so InicializaServer can rebuild the
 * channel from the saved Set_Appserver values and log in again. Several calls do this after a
 * CommunicationException or TimeoutException and then retry once. Dispose closes the channel, or
 * aborts it when it is faulted.
 */
using System;
using System.Runtime.InteropServices;
using KactusDiscovery;
using System.ServiceModel;


namespace KNmReugpBD
{
    /// <summary>
    /// Registered for COM under the ProgId and GUID given here; AutoDual exposes a dual class
    /// interface, so both late-bound and early-bound clients reach every public member.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("290C94E1-FA86-4F34-BB45-6C49BDBDFE61")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgId("KNmReugpBD.KNmReugp")]
    public class KNmReugp : KNmReugpBD.IAppServerFacade, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Fixed user-facing text that is appended to the exception type name, in place of the
        /// exception's own message, when a communication failure or timeout is not retried.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
       
        /// <summary>
        /// Proxy channel to the service. It is null until Set_Appserver runs and is replaced on
        /// every later call to it, including each rebuild by InicializaServer.
        /// </summary>
        private ServiceReference.IKNmReugpWCF com;
        /// <summary>
        /// Last login input, saved by ProgramLogin so InicializaServer can replay the same login on
        /// a new channel.
        /// </summary>
        private Object g_data_in;
        /// <summary>
        /// These receive the outputs of the replayed login; g_Txterror becomes the COMException
        /// message when that login returns 1.
        /// </summary>
        private Object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// Connection values kept so that InicializaServer can rebuild the channel with the same
        /// arguments.
        /// </summary>
        private string g_valueA;
        private string g_valueB;

        /// <summary>
        /// Creates no channel. A call before Set_Appserver dereferences a null com, and the general
        /// catch turns that NullReferenceException into a COMException.
        /// </summary>
        public KNmReugp() { }

        /// <summary>
        /// Rebuilds the channel and logs in again with the saved values, and a return of 1 is
        /// raised as a COMException carrying the returned text. ProgramLogin reports communication
        /// errors and timeouts by returning 0, so those do not raise here, and the caller's retry
        /// then runs on the new channel.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_valueA, g_valueB);

            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
        }

        /// <summary>
        /// Stores both values for InicializaServer, then replaces com with a new channel from
        /// ServiceWrapper.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;

            com = new ServiceWrapper<ServiceReference.IKNmReugpWCF>(valueA, valueB).Channel;
        }

        /// <summary>
        /// FaultException derives from CommunicationException, so its clause must stay first or
        /// service faults would trigger a reconnect. Communication errors and timeouts rebuild the
        /// session and retry once. An exception from the retry leaves unwrapped, because sibling
        /// catch clauses do not handle it.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            // A null result is returned as DBNull, so COM clients receive a Null variant rather
            // than Empty.
            try { return com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData) ?? DBNull.Value; }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData) ?? DBNull.Value; }
            catch (System.TimeoutException ) { InicializaServer(); return com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData) ?? DBNull.Value; }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // Normalizes COM input for the contract. A null CommandText becomes empty, and Params
            // is always sent as an array, wrapped when it is a single value; for example, DBNull
            // becomes "" and is sent as { "" }.
            if (CommandText == null) CommandText = "";
            if (Params is DBNull) Params = "";
            object[] DataIN = Params is object[] ? (object[])Params : new object[] { Params };
            // On success Params is reset to "", so the caller never sees the array the service
            // returned through DataIN.
            try { object ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref DataIN, ref OwnerData); Params = ""; return ret; }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); object ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref DataIN, ref OwnerData); Params = ""; return ret; }
            catch (System.TimeoutException ) { InicializaServer(); object ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref DataIN, ref OwnerData); Params = ""; return ret; }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Only communication errors are retried here; a timeout is reported with the fixed Message
        /// text.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            // DBNull is sent as { "" }, and any other value must already be an object[]. Because
            // the cast is outside the try, an InvalidCastException reaches the caller unwrapped.
            object[] DataIN = !(Data is DBNull) ? (object[])Data : new object[] { "" };
            try { return com.AS_DataRequest(ProviderName, DataIN); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_DataRequest(ProviderName, DataIN); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Same handling as AS_DataRequest: reconnect and retry once on communication errors, and
        /// use the fixed Message on timeouts.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try { return com.AS_GetProviderNames(); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_GetProviderNames(); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Retries like AS_GetProviderNames; OwnerData is passed by reference in both attempts.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try { return com.AS_GetParams(ProviderName, ref OwnerData); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_GetParams(ProviderName, ref OwnerData); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Retries on communication errors only, with Row and RequestType sent unchanged in both
        /// attempts.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try { return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Never reconnects: a communication error is reported with its own message, and a timeout
        /// with the fixed Message text.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try { com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {

            // The input is saved before the call, so InicializaServer can replay it even when this
            // login fails. The cast sits inside the try, so a non-array input becomes a
            // COMException.
            try { g_data_in = p_data_in; object[] DataOUT; int ret = com.ProgramLogin((object[])p_data_in, out DataOUT, out p_txtError); p_data_out = DataOUT; return ret; }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { p_data_out = 0; p_txtError = ex.Message; return 0; }
            catch (System.TimeoutException ex) { p_data_out = 0; p_txtError = ex.Message; return 0; }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            // DBNull is sent as { "" }; other values must be object[] and are cast before the try.
            // No failure here is retried.
            object[] DataIN = !(pDataIN is DBNull) ? (object[])pDataIN : new object[] { "" };

            try { object[] DataOUT; int ret = com.Generic(DataIN, out DataOUT); pDataOUT = DataOUT; return ret; }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Like the four methods that follow, this never reconnects. A fault keeps its own message,
        /// communication errors and timeouts get the fixed Message, and anything else gets its type
        /// name and message.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try { return com.BuscarFechaServidor(); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message); }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try { com.ActualizarSalidas(pStCodProg); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message); }
        }

        public void BuscarPathProgramaArreglo(Object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            
            // The service's out array is handed back as a plain object; a non-array pArrPrograma
            // fails inside the try and surfaces as a COMException.
            try { object[] DataOUT; com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out DataOUT); pDataOUT = DataOUT; }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message); }
        }

        public int GenerarRMT(object pDataIN)
        {
            // pDataIN must be an object[]; because the cast is inside the try, a wrong type
            // surfaces as a COMException with its type name.
            try { return com.GenerarRMT((object[])pDataIN); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message); }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            // Same cast rule and error mapping as GenerarRMT.
            try { com.AsignaEmpresa((object[])pDataIN); }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.TimeoutException ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message); }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] DataIN, DataOUT;
            int retorno;
            // The cast runs inside the try, so a wrong input type goes to the general catch
            // instead of triggering a reconnect.
            try { DataIN = (object[])pDataIN; retorno = com.EjecutarSQL(DataIN, out DataOUT, out pStError); pDataOUT = DataOUT; return retorno; }
            catch (System.ServiceModel.FaultException ex) { throw new System.Runtime.InteropServices.COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); DataIN = (object[])pDataIN; retorno = com.EjecutarSQL(DataIN, out DataOUT, out pStError); pDataOUT = DataOUT; return retorno; }
            catch (System.TimeoutException) { InicializaServer(); DataIN = (object[])pDataIN; retorno = com.EjecutarSQL(DataIN, out DataOUT, out pStError); pDataOUT = DataOUT; return retorno; }
            catch (System.Exception ex) { throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message); }
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A faulted WCF channel must be aborted, because Close on it throws; otherwise Close ends
        /// the session in an orderly way. The casts rely on the channel implementing
        /// IClientChannel, as WCF proxy channels do.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
        }
    }
}
