/*
 * Runs xUnit tests against KNmReugp, which talks over net.tcp to a KNmReugpWCFService host that
 * each test opens in-process. Each test instance gets its own port, opens the host in its
 * constructor and points the client at it. DropSession restarts the host, so the client's WCF
 * session is lost and the server side starts with no login. Most assertions follow values the stub
 * service builds from what it received: echoed arrays, lengths, and fields joined with "|".
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Threading;
using KNmReugpBD;
using KNmReugpWCF;
using Xunit;

public class KNmReugpTests : IDisposable
{
    /// <summary>
    /// Interlocked.Increment gives the first instance 18711, the next 18712, and so on, so every
    /// test binds a fresh port even when instances are built in parallel.
    /// </summary>
    static int lastPort = 18710;
    readonly string baseAddress = "net.tcp://localhost:" + Interlocked.Increment(ref lastPort) + "/";
    ServiceHost host;
    readonly KNmReugp server = new KNmReugp();

    public KNmReugpTests()
    {
        host = KNmReugpWCFService.Open(baseAddress + "KNmReugpWCF");
        server.Set_Appserver(baseAddress, "KNmReugpWCF");
    }

    public void Dispose()
    {
        host.Close();
    }

    int Login(string user)
    {
        object dataOut;
        string error;
        return server.ProgramLogin(new object[] { user, "clave" }, out dataOut, out error);
    }

    /// <summary>
    /// A new host starts new per-session service objects, so the next call reaches an instance that
    /// has seen no login.
    /// </summary>
    void DropSession()
    {
        host.Close();
        host = KNmReugpWCFService.Open(baseAddress + "KNmReugpWCF");
    }

    [Fact]
    public void LoginAcceptsAUserAndRefusesAnEmptyOne()
    {
        object dataOut;
        string error;
        Assert.Equal(0, server.ProgramLogin(new object[] { "ana", "clave" }, out dataOut, out error));
        Assert.Equal(new object[] { "ana", "clave" }, (object[])dataOut);
        // The stub refuses a first element that is empty and returns 1 with its error text.
        Assert.Equal(1, server.ProgramLogin(new object[] { "", "clave" }, out dataOut, out error));
        Assert.Equal("Usuario no valido", error);
    }

    [Fact]
    public void ProviderCallsReachTheServer()
    {
        Login("ana");
        int errorCount, recsOut;
        object ownerData = "dueño", parameters = "p1";
        // The stub stores the Delta under the provider name in a static dictionary shared by all
        // hosts, so AS_GetRecords gets these bytes back with RecsOut 1.
        server.AS_ApplyUpdates("Empleados", Encoding.UTF8.GetBytes("paquete"), 0, out errorCount, ref ownerData);
        object packet = server.AS_GetRecords("Empleados", -1, out recsOut, 0, "select", ref parameters, ref ownerData);
        Assert.Equal("paquete", Encoding.UTF8.GetString((byte[])packet));
        Assert.Equal(1, recsOut);
        // Contains rather than Equal, because the shared dictionary can also hold providers added
        // by other tests, such as Vacio.
        Assert.Contains("Empleados", (string)server.AS_GetProviderNames());
        Assert.Equal("Empleados|dueño", server.AS_GetParams("Empleados", ref ownerData));
        Assert.Equal("Empleados|fila|2|dueño", server.AS_RowRequest("Empleados", "fila", 2, ref ownerData));
        server.AS_Execute("Empleados", "update", ref parameters, ref ownerData);
        // The empty third field expects that Params, as AS_GetRecords handed it back, no longer
        // reads as "p1" when the stub renders it.
        Assert.Equal("Empleados|update||dueño", parameters);
        // The stub joins array items with commas before joining fields with "|".
        Assert.Equal("Empleados|a,b", server.AS_DataRequest("Empleados", new object[] { "a", "b" }));
    }

    [Fact]
    public void FacadeCallsBringTheServersAnswerBack()
    {
        Login("ana");
        object dataOut;
        string error;
        Assert.Equal(2, server.Generic(new object[] { "a", 1 }, out dataOut));
        Assert.Equal(new object[] { "a", 1 }, (object[])dataOut);
        // The stub returns the server machine's DateTime.Now, which is this machine here; one
        // minute either side absorbs the round trip.
        Assert.InRange(server.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        server.ActualizarSalidas("KNmReugp");
        server.BuscarPathProgramaArreglo(new object[] { "prog" }, "params", "tipo", "usuario", out dataOut);
        Assert.Equal(new object[] { "prog", "params", "tipo", "usuario" }, (object[])dataOut);
        Assert.Equal(3, server.GenerarRMT(new object[] { 1, 2, 3 }));
        server.AsignaEmpresa(new object[] { "empresa" });
        Assert.Equal(1, server.EjecutarSQL(new object[] { "select 1" }, out dataOut, out error));
        Assert.Equal(new object[] { "select 1" }, (object[])dataOut);
    }

    [Fact]
    public void DisposeClosesTheChannel()
    {
        Login("ana");
        server.Dispose();
        Assert.Contains("ObjectDisposedException", Assert.Throws<COMException>(() => server.GenerarRMT(new object[] { 1 })).Message);
    }

    [Fact]
    public void EmptyValuesFromTheClientAreConverted()
    {
        Login("ana");
        int errorCount, recsOut;
        object ownerData = "", parameters = DBNull.Value, dataOut;
        // The stub returns null, so this expects the client to turn it into DBNull.Value.
        Assert.Equal(DBNull.Value, server.AS_ApplyUpdates("Vacio", "", 0, out errorCount, ref ownerData));
        server.AS_GetRecords("Vacio", -1, out recsOut, 0, null, ref parameters, ref ownerData);
        Assert.Equal("", parameters);
        Assert.Equal("Vacio|", server.AS_DataRequest("Vacio", DBNull.Value));
        // The stub returns pDataIN.Length, so 1 means DBNull reached it as a one-element array.
        Assert.Equal(1, server.Generic(DBNull.Value, out dataOut));
    }

    [Fact]
    public void AServerFaultComesBackAsACOMException()
    {
        // With no login on the session, the stub throws a FaultException, and the client is
        // expected to surface its text in a COMException.
        Assert.Contains("no login", Assert.Throws<COMException>(() => server.AS_GetProviderNames()).Message);
    }

    [Fact]
    public void ADroppedSessionIsLoggedInAgainWhereTheCodeSaysSo()
    {
        Login("ana");
        DropSession();
        int recsOut;
        object ownerData = "", parameters = "";
        // RecsOut 0 means the call succeeded after the drop, because no provider named Ninguno was
        // stored.
        server.AS_GetRecords("Ninguno", -1, out recsOut, 0, "", ref parameters, ref ownerData);
        Assert.Equal(0, recsOut);
        DropSession();
        object dataOut;
        string error;
        Assert.Equal(1, server.EjecutarSQL(new object[] { "select 1" }, out dataOut, out error));
        DropSession();
        // Generic is expected to fail with a message containing "inactividad" instead of logging
        // in again.
        Assert.Contains("inactividad", Assert.Throws<COMException>(() => server.Generic(new object[] { 1 }, out dataOut)).Message);
    }

    [Fact]
    public void ARefusedNewLoginGivesTheServersErrorText()
    {
        Login("");
        DropSession();
        int recsOut;
        object ownerData = "", parameters = "";
        // The client's new login uses the refused user again, and the exception message must equal
        // the server's error text exactly.
        Assert.Equal("Usuario no valido", Assert.Throws<COMException>(() => server.AS_GetRecords("Ninguno", -1, out recsOut, 0, "", ref parameters, ref ownerData)).Message);
    }
}
