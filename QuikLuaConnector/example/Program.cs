/*
 * Takes a port and optional class and security codes, connects a QLuaAPI to the script on
 * localhost, and waits for the Connected state. It then prints the script and QUIK versions, the
 * class list, the instrument's description, its LAST parameter, its order book and the trade
 * accounts. API errors go to stderr through event handlers. The exit code is 2 for bad arguments,
 * 1 when no connection is made and 0 otherwise.
 */
using Connector;
using QuikLuaConnector;
using QuikLuaConnector.DataStructures;
using System;
using System.Linq;
using System.Threading;

namespace Example
{
    /// <summary>
    /// Connects to the QuikLuaConnector script and prints what QLuaAPI returns for one instrument.
    /// Usage: Example.exe PORT [CLASS SEC] (SPBFUT RIZ6 by default).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            // A missing or non-numeric first argument ends the program with code 2 before any
            // connection is tried.
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: Example.exe PORT [CLASS SEC]");
                return 2;
            }
            // Both codes are taken only when both are given, so "Example.exe 34130 TQBR" still
            // queries SPBFUT RIZ6.
            var class_code = args.Length > 2 ? args[1] : "SPBFUT";
            var sec_code = args.Length > 2 ? args[2] : "RIZ6";

            var api = new QLuaAPI();
            // Set by the StateChanged handler below; all handlers are attached before Start so a
            // transition raised during Start is not missed.
            var connected = new ManualResetEvent(false);
            api.Error += (s, e) => Console.Error.WriteLine("Error: " + e.ErrorMessage);
            api.ErrorException += (s, e) => Console.Error.WriteLine("Error: " + e.Exception.Message);
            api.StateChanged += (s, e) => { if (e.NewState == ConnectorState.Connected) connected.Set(); };
            api.Start("localhost", port);
            // QLuaAPI's own handler has checked the versions before this one runs; a failed check
            // closes the connection, so the script version below is asked again.
            var script_version = connected.WaitOne(5000) ? api.ServiceFunctions.getScriptVersion() : null;
            // Null here means either no Connected state within 5000 ms or no version answer from
            // the script.
            if (script_version == null)
            {
                Console.Error.WriteLine($"Cannot connect to the script on localhost:{port}");
                return 1;
            }
            Console.WriteLine($"Script {script_version}, QUIK {api.ServiceFunctions.getQuikVersion()}");
            Console.WriteLine("Classes: " + string.Join(", ", api.Securities.getClassesList()));

            var info = api.Securities.getSecurityInfo(class_code, sec_code);
            // An unknown instrument gives null, which skips only this line; the remaining queries
            // still run.
            if (info != null)
                Console.WriteLine($"{class_code} {sec_code}: {info.name} ({info.short_name}), step {info.min_price_step}, scale {info.scale}, lot {info.lot_size}");
            var last = api.Params.getParamEx(class_code, sec_code, ParamName.LAST);
            Console.WriteLine("LAST: " + (last == null ? "-" : last.param_value));

            var book = api.DepthOfMarket.GetQuoteLevel2(class_code, sec_code);
            Console.WriteLine("Order book:");
            if (book != null)
            {
                // Null sides become empty arrays. With offers stored best to worst and bids worst
                // to best, reversing both prints the prices from highest to lowest, with asks
                // above bids.
                foreach (var offer in (book.offer ?? new QuoteEntry[0]).Reverse())
                    Console.WriteLine($"    {offer.price,12} {offer.quantity,8} sell");
                foreach (var bid in (book.bid ?? new QuoteEntry[0]).Reverse())
                    Console.WriteLine($"    {bid.price,12} {bid.quantity,8} buy");
            }

            Console.WriteLine("Trade accounts:");
            foreach (var account in api.getTradeAccounts())
                Console.WriteLine($"    {account.trdaccid} firm {account.firmid} classes {account.class_codes}");
            api.Stop();
            return 0;
        }
    }
}
