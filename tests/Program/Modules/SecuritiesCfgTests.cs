/*
 * Checks that the instrument list survives a save and a load through SecuritiesHelper, and that
 * changing a unit after loading resets its value. SecuritiesCfg copies the bytes of Securities.cfg
 * when it is built and, on Dispose, writes them back, or deletes the file if there was none, so
 * the test can overwrite it freely. The test saves two SecInfo items, reads them back through a
 * second helper and compares them field by field through UnitValues.
 */
using System;
using System.IO;
using System.Linq;
using Scalper.Components.Securities;
using Xunit;

namespace Tests.Program.Modules
{
    /// <summary>Keeps the user's Securities.cfg and puts it back on Dispose.</summary>
    internal sealed class SecuritiesCfg : IDisposable
    {
        /// <summary>
        /// The same file that SecuritiesHelper saves to, under the program's ConfigPath.
        /// </summary>
        private readonly string path = Path.Combine(Scalper.Program.ConfigPath, "Securities.cfg");
        /// <summary>
        /// Null means the file did not exist when the guard was built, and Dispose then deletes
        /// whatever the test wrote.
        /// </summary>
        private readonly byte[] saved;

        public SecuritiesCfg()
        {
            // The file is read before the test writes, so the guard must be created before any
            // Save.
            saved = File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public void Dispose()
        {
            if (saved == null)
                File.Delete(path);
            else
                File.WriteAllBytes(path, saved);
        }
    }

    public class SecuritiesCfgTests
    {
        /// <summary>
        /// Turns an item into a flat array of its codes, stop type and each value with its unit, so
        /// Assert.Equal compares two lists element by element by value rather than by reference.
        /// </summary>
        private static object[] UnitValues(SecInfo s)
        {
            return new object[] { s.ClassCode, s.SecCode, s.StopType, s.UseZeroStop,
                s.StopSpread, s.StopSpreadUnits, s.TakeSpread, s.TakeSpreadUnits, s.TakeOffset, s.TakeOffsetUnits,
                s.DeltaStop, s.DeltaStopUnits, s.TakeStop, s.TakeStopUnits, s.PriceStop, s.PriceStopUnits, s.DealStep, s.DealStepUnits };
        }

        /// <summary>
        /// SecuritiesHelper saves and loads the list through CustomXmlSerializer. Each value is
        /// written before its unit, so loading keeps it; a unit changed after loading (on every
        /// item of the array, and on a Clone) resets the value to that unit's default.
        /// </summary>
        [Fact]
        public void SavedListLoadsBackAndUnitChangesResetOnlyAfterLoading()
        {
            using (new SecuritiesCfg())
            {
                // Each unit is assigned before its value in the initializers below, so the value
                // given is the one compared after the round trip.
                var helper = new SecuritiesHelper(false);
                helper.Securities.Clear();
                helper.Securities.Add(new SecInfo(true) { ClassCode = "SPBFUT", SecCode = "RIZ6", StopType = 2, UseZeroStop = true,
                    StopSpreadUnits = 0, StopSpread = 0.5M, TakeSpreadUnits = 0, TakeSpread = 0.2M, TakeOffsetUnits = 1, TakeOffset = 3,
                    DeltaStopUnits = 1, DeltaStop = 7, TakeStopUnits = 1, TakeStop = 40, PriceStopUnits = 1, PriceStop = 12, DealStepUnits = 1, DealStep = 3 });
                helper.Securities.Add(new SecInfo(true) { ClassCode = "TQBR", SecCode = "SBER", StopType = 3,
                    StopSpread = 4, TakeSpread = 6, TakeOffset = 0.7M, DeltaStop = 1.5M, TakeStop = 2.5M, PriceStop = 0.8M, DealStep = 0.4M });
                helper.Save(true);

                // A second helper reads the file just written, so the comparison covers the real
                // save and load.
                var loaded = new SecuritiesHelper(false).Securities;
                Assert.Equal(helper.Securities.Select(UnitValues), loaded.Select(UnitValues));

                // Worked example: after these changes the asserts expect DeltaStop 0.25 on the
                // first item and StopSpread 1 on the second, the defaults for unit 0, and 55 for
                // TakeStop on a clone switched to unit 1.
                loaded[0].DeltaStopUnits = 0;
                loaded[1].StopSpreadUnits = 0;
                Assert.Equal(new[] { 0.25M, 1M }, new[] { loaded[0].DeltaStop, loaded[1].StopSpread });
                var clone = (SecInfo)loaded[1].Clone();
                clone.TakeStopUnits = 1;
                Assert.Equal(55M, clone.TakeStop);
            }
        }
    }
}
