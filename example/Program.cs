// Plays the Delphi client's part: Example.exe baseAddress servicePath user password text
using System;
using System.Text;
using KNmReugpBD;

class Program
{
    static void Main(string[] args)
    {
        var server = new KNmReugp();
        server.Set_Appserver(args[0], args[1]);
        object dataOut;
        string error;
        // A result of 0 means the server accepted the login; the program stops on any other value,
        // because the server faults later calls made without one.
        int login = server.ProgramLogin(new object[] { args[2], args[3] }, out dataOut, out error);
        Console.WriteLine("ProgramLogin: " + login + " " + error);
        if (login != 0) return;
        Console.WriteLine("BuscarFechaServidor: " + server.BuscarFechaServidor());
        int errorCount, recsOut;
        object ownerData = "", parameters = DBNull.Value;
        server.AS_ApplyUpdates("Example", Encoding.UTF8.GetBytes(args[4]), 0, out errorCount, ref ownerData);
        // Reads back, under the same provider name Example, the UTF-8 bytes of the text argument
        // that AS_ApplyUpdates just stored.
        var packet = (byte[])server.AS_GetRecords("Example", -1, out recsOut, 0, null, ref parameters, ref ownerData);
        Console.WriteLine("AS_GetRecords: " + Encoding.UTF8.GetString(packet));
        server.Dispose();
    }
}
