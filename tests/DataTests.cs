/*
 * Checks the app's database class directly: storing period logs, the predictions and fertile
 * windows built from the first log, look-ups by id and by month, reminders, clearing and deleting,
 * and copying the file. Each test starts from a deleted database that the constructor creates
 * again.
 */
using System;
using System.IO;
using System.Linq;
using PCycle;
using Xunit;

namespace Tests
{
    public class DataTests
    {
        readonly MySqliteCipher data;

        public DataTests()
        {
            Phone.Reset();
            data = new MySqliteCipher();
            data.CheckDatabase();
        }

        /// <summary>
        /// Stores a log and asserts it went in. nDaysTotal counts both ends, so 1 to 5 December
        /// gives 5.
        /// </summary>
        void Log(DateTime start, DateTime end, int cycleLength) =>
            Assert.True(data.AddcycleInfo(new TBL_Calculate_Cycle { dtStartDate = start, dtEndDate = end, nCycleLength = cycleLength, nDaysTotal = (end - start).Days + 1 }));

        [Fact]
        public void FirstLog_PredictsPeriodsAndFertileWindowsThroughJulyNextYear()
        {
            Log(new DateTime(2026, 12, 1), new DateTime(2026, 12, 5), 28);
            var predictions = data.GetPeriodDataPre();
            var horizon = new DateTime(DateTime.Now.Year + 1, 7, 31);
            // The last prediction starts on or before 31 July of next year, and one more cycle
            // would pass that date.
            Assert.True(predictions.Last().dtStartDate <= horizon && predictions.Last().dtStartDate.AddDays(28) > horizon);
            for (int i = 0; i < predictions.Count; i++)
            {
                var predict = predictions[i];
                // Predictions start every 28 days from the logged start and last as long as the
                // log: 1 to 5 December, then 29 December to 2 January, and so on.
                Assert.Equal(new DateTime(2026, 12, 1).AddDays(28 * i), predict.dtStartDate);
                Assert.Equal(predict.dtStartDate.AddDays(4), predict.dtEndDate);
                var fert = Assert.Single(data.GetFertPrebynID(predict.nID));
                // For the first prediction, ovulation is on 15 December (28 - 14 days after the
                // start) and the fertile window is 12 to 16 December.
                Assert.Equal(predict.dtStartDate.AddDays(28 - 14), fert.dtOvulationDate);
                Assert.Equal(fert.dtOvulationDate.AddDays(-3), fert.dtStartFertDate);
                Assert.Equal(fert.dtOvulationDate.AddDays(1), fert.dtEndFertDate);
            }
            // There is exactly one fertile row in total for each prediction.
            Assert.Equal(predictions.Count, data.GetFertData().Count);
        }

        [Fact]
        public void MonthLookUps_TakeYearAndMonthFromThePredictedStart()
        {
            Log(new DateTime(2026, 11, 22), new DateTime(2026, 11, 26), 28);
            var december = new DateTime(2026, 12, 1);
            // 22 November plus 28 days is 20 December, the only predicted start in December 2026.
            Assert.Equal(new DateTime(2026, 12, 20), Assert.Single(data.GetPeriodDataPreMain(december)).dtStartDate);
            Assert.Equal(new DateTime(2026, 12, 20), Assert.Single(data.GetPeriodDataPreLegend(december)).dtStartDate);
        }

        [Fact]
        public void LookUps_FindRowsById_AndTheFirstPrediction()
        {
            // With no logs, the first-prediction look-up gives a list holding one null, not an
            // empty list.
            Assert.Null(Assert.Single(data.GetPeriodDataPreFirst()));
            Log(new DateTime(2026, 12, 1), new DateTime(2026, 12, 5), 28);
            var second = data.GetPeriodDataPre()[1];
            Assert.Equal(second.dtStartDate, Assert.Single(data.GetPeriodPrebynID(second.nID)).dtStartDate);
            Assert.Equal(new DateTime(2026, 12, 1), Assert.Single(data.GetPeriodDataPreFirst()).dtStartDate);
            // An unknown id gives an empty list.
            Assert.Empty(data.GetPeriodPrebynID(-1));
            Assert.Empty(data.GetFertPrebynID(-1));
        }

        [Fact]
        public void Reminder_IsReadBackByItsPredictionId()
        {
            Assert.True(data.AddReminderBynPredictID(new TBL_Reminders { nIDPredict = 7 }));
            Assert.Equal(7, Assert.Single(data.GetReminderBynPredictID(7)).nIDPredict);
            Assert.Empty(data.GetReminderBynPredictID(8));
        }

        [Fact]
        public void Reset_ClearsTables_AndCheckDatabaseMakesANewOne()
        {
            Log(new DateTime(2026, 12, 1), new DateTime(2026, 12, 5), 28);
            data.AddReminderBynPredictID(new TBL_Reminders { nIDPredict = 1 });
            // Clearing the logs leaves the predictions built from them.
            Assert.True(data.Delete_Calculate_Cycle_Tables());
            Assert.Empty(data.GetPeriodData());
            Assert.NotEmpty(data.GetPeriodDataPre());

            // Clearing predictions also empties the fertile windows and the reminders.
            Assert.True(data.Delete_Predict_Cycle_TablesAll());
            Assert.Empty(data.GetPeriodDataPre());
            Assert.Empty(data.GetFertData());
            Assert.Empty(data.GetReminderBynPredictID(1));

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PCycle.db");
            Assert.True(data.DeleteDatabaseWhole());
            Assert.False(File.Exists(path));
            // A second delete, with no file left, reports false.
            Assert.False(data.DeleteDatabaseWhole());
            // CheckDatabase returns "Exists" even though the file was deleted, and it creates a
            // new, empty one.
            Assert.Equal("Exists", data.CheckDatabase());
            Assert.True(File.Exists(path));
            Assert.Empty(data.GetPeriodData());
        }

        [Fact]
        public void CopyDatabaseToSDCard_CopiesTheFile()
        {
            Log(new DateTime(2026, 12, 1), new DateTime(2026, 12, 5), 28);
            string result = null;
            string output = Phone.Output(() => result = MainActivity.CopyDatabaseToSDCard());
            Assert.Equal("Database Copied", result);
            Assert.Contains("Toast: Database Copied", output);
            string source = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PCycle.db");
            // The copy on the SD card matches the app's database file byte for byte.
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes("/mnt/sdcard/DravaRa/PCycle.db"));
        }
    }
}
