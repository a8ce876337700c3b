/*
 * Declares the COM contract, with a fixed GUID, that KNmReugp implements so COM clients can reach
 * the service operations beyond Midas.IAppServer.
 */
using System;
using System.Runtime.InteropServices;

namespace KNmReugpBD
{
    [ComVisible(true)]
    [Guid("FA5FFF75-5960-4B6B-BFDF-A8C3BF2F1126")]
    public interface IAppServerFacade
    {
        /// <summary>
        /// In KNmReugp this builds the service channel, so it must run before the other members.
        /// </summary>
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(Object p_data_in, out Object p_data_out, out string p_txtError);
        int Generic(Object pDataIN, out Object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(Object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(Object pDataIN);
        void AsignaEmpresa(Object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
