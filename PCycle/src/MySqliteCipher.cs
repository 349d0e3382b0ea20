/*
 * Keeps menstrual cycle records in a local SQLite database through sqlite-net, and from them
 * generates predicted cycles with linked ovulation and fertile-window rows. CheckDatabase has to
 * run first, because it creates the file and its four tables, and AddcycleInfo does nothing while
 * the file is missing. Only the first cycle record triggers CheckDBForRecords, which steps forward
 * from that record by its cycle length and writes one prediction row and one fertility row per
 * step. Deleting cycle records either regenerates predictions from a single remaining record or
 * clears every table. The read methods filter these rows by month, id or date range, and each
 * method opens its own connection through GetConnection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
namespace PCycle
{
    public class MySqliteCipher
    {
        /// <summary>
        /// Full path of the database file, set once by the constructor and read by every connection
        /// and file check.
        /// </summary>
        string pathToDatabase;
        string pathToExternal;
        /// <summary>
        /// The database lives in the platform's Personal folder under a fixed file name, so every
        /// instance points at the same file.
        /// </summary>
        public MySqliteCipher()
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            pathToDatabase = Path.Combine(folderPath, "PCycle.db");

        }
        /// <summary>
        /// Always returns "Exists": when the file is missing it is created first, together with all
        /// four tables.
        /// </summary>
        public string CheckDatabase()
        {
            string vstatus = "";

            if (File.Exists(pathToDatabase))
            {
                vstatus = "Exists";
            }
            else
            {
                CreateDatabase();
                vstatus = "Exists";
            }
            return vstatus;
        }
        /// <summary>
        /// Returns false without touching the database when the file does not exist, so
        /// CheckDatabase must have run earlier.
        /// </summary>
        public bool AddcycleInfo(TBL_Calculate_Cycle toAddcycleInfoPassed)
        {

            bool ReturnValue = false;
                if (File.Exists(pathToDatabase))
            {
                ReturnValue = CalculateDays28Cycle(toAddcycleInfoPassed);
            }
            return ReturnValue;
        }
        /// <summary>
        /// Copies the passed fields into a fresh record so nID stays default and sqlite-net assigns
        /// the key. When the table already has rows, the record is simply inserted and no
        /// predictions are regenerated. When the table is empty, the insert is followed by
        /// prediction generation, and the result is true only if both steps report "Inserted". Any
        /// exception is swallowed and yields false.
        /// </summary>
        public bool CalculateDays28Cycle(TBL_Calculate_Cycle cycleInfoPassed)
        {
            bool ReturnValue = false;
            string StatusString = "";
            try
            {

                SQLiteConnection _connection = GetConnection();
                TableQuery<TBL_Calculate_Cycle> getCount = _connection.Table<TBL_Calculate_Cycle>();
                if (getCount.Count() > 0)
                {
                    DateTime dStart = new DateTime();
                    DateTime dtEndDay = new DateTime();
                    int lastIDDB = getCount.Count() - 1;
                    TBL_Calculate_Cycle oldRecords = getCount.ElementAt(lastIDDB);
                    dStart = oldRecords.dtStartDate;
                    dtEndDay = oldRecords.dtEndDate;
                    int EndYear = oldRecords.dtEndDate.Year;
                    TBL_Calculate_Cycle info = new TBL_Calculate_Cycle();
                    info.dtCreated = cycleInfoPassed.dtCreated;
                    info.dtStartDate = cycleInfoPassed.dtStartDate;
                    info.dtEndDateWhole = cycleInfoPassed.dtEndDateWhole;
                    info.dtEndDate = cycleInfoPassed.dtEndDate;
                    info.nCycleLength = cycleInfoPassed.nCycleLength;
                    info.nMonth = cycleInfoPassed.nMonth;
                    info.nYear = cycleInfoPassed.nYear;                 
                    info.nDaysTotal = cycleInfoPassed.nDaysTotal;
                    if (InsertData(info).Contains("Inserted"))
                    {
                        ReturnValue = true;

                    }


                }
                else
                {

                    TBL_Calculate_Cycle info = new TBL_Calculate_Cycle();
                    info.dtCreated = cycleInfoPassed.dtCreated;
                    info.dtStartDate = cycleInfoPassed.dtStartDate;
                    info.dtEndDate = cycleInfoPassed.dtEndDate;
                    info.dtEndDateWhole = cycleInfoPassed.dtEndDateWhole;
                    info.nCycleLength = cycleInfoPassed.nCycleLength;
                    info.nMonth = cycleInfoPassed.nMonth;
                    info.nYear = cycleInfoPassed.nYear;                   
                    info.nDaysTotal = cycleInfoPassed.nDaysTotal;
                    if (InsertData(info).Contains("Inserted"))
                    {
                        // Predictions are built only when the table was empty before this insert,
                        // so the record just inserted becomes row 0 that CheckDBForRecords reads
                        // back.
                        if (CheckDBForRecords(info).Contains("Inserted"))
                        {
                            ReturnValue = true;

                        }
                        else
                        { ReturnValue = false; }

                    }
                }



            }
            catch (Exception db)
            {
                string Stringvalue=(db.Message).ToString();

            }
            return ReturnValue;
        }


        /// <summary>
        /// Builds prediction and fertility rows from the first stored cycle record (row 0), not
        /// from the passed record. Only the passed record's nCycleLength is used: it fills each
        /// prediction's cycle length and month/year.
        /// </summary>
        public string CheckDBForRecords(TBL_Calculate_Cycle cycleInfoPassed)
        {
            string StatusString = "";
            bool ReturnValue = false;
            bool ynFailed = false;
            SQLiteConnection _connection = GetConnection();
            TableQuery<TBL_Calculate_Cycle> getCount = _connection.Table<TBL_Calculate_Cycle>();
            if (getCount.Count() > 0)
            {
                DateTime dStart = new DateTime();
                DateTime dtCompareStart = new DateTime();
                DateTime dtEndDay = new DateTime();
                // The prediction horizon is Dec 31 of the current year plus 7 months, which gives
                // July 31 of the following year.
                int currentYear = DateTime.Now.Year;
                DateTime datStartDate = new DateTime(currentYear, 1, 1);
                DateTime newYearEndDate = new DateTime();
                DateTime datEndDate = new DateTime();
                newYearEndDate = new DateTime(currentYear, 12, 31);
                datEndDate = newYearEndDate.AddMonths(7);
                double nUserInputDays = 0;
                // The user's cycle length only shifts the date used for each prediction's
                // nMonth/nYear. The loop step itself comes from the stored record.
                nUserInputDays = Convert.ToDouble(cycleInfoPassed.nCycleLength);
                TBL_Calculate_Cycle oldRecords = getCount.ElementAt(0);
                dStart = oldRecords.dtStartDate;
                dtCompareStart = oldRecords.dtStartDate;
                dtEndDay = oldRecords.dtEndDate;
                double dayCycle = 0;
                // Step between predicted starts, for example 28 days.
                dayCycle = Convert.ToDouble(oldRecords.nCycleLength);
                int countItem = 0;
                double days = 0;
                // Period length in days from the stored record. For example, a start of Jan 1 and
                // an end of Jan 5 gives 4, and each prediction ends 4 days after its start.
                days = (dtEndDay - dStart).TotalDays;
                DateTime storeValueEnd;
                storeValueEnd = dtEndDay;

                // Each pass predicts one cycle. With a stored start of Jan 1 and a cycle of 28,
                // passes begin on Jan 1, Jan 29, Feb 26 and so on, while the date is still on or
                // before July 31 of next year.
                for (DateTime date = dStart; date <= datEndDate; date = date.AddDays(dayCycle))
                {
                    try
                    {
                        StatusString = "";
                        Console.WriteLine("DATES " + date + " -" + date.AddDays(days));
                        var predictInfo = new TBL_Predict_Cycle();
                        var subtraction = predictInfo.dtStartDate.AddDays(days) - date;
                        double subValue = subtraction.Days;
                        predictInfo.dtCreated = DateTime.Now.ToLocalTime();
                        predictInfo.dtStartDate = date;
                        // Start of the following cycle. Fertility dates are counted back from it.
                        predictInfo.dtEndDateWholeCycle = date.AddDays(dayCycle);
                        // Evaluates to 1 whenever nDaysTotal has a value and to null when it is
                        // null. GetPeriodDataPre's modulo filter depends on this.
                        predictInfo.nDay = (oldRecords.nDaysTotal - (oldRecords.nDaysTotal - 1));
                        predictInfo.dtEndDate = (predictInfo.dtStartDate.AddDays(days));
                        predictInfo.dtEndDateWhole = (predictInfo.dtStartDate.AddDays(days));
                        predictInfo.ynRemindSet = false;

                        predictInfo.nCycleLength = cycleInfoPassed.nCycleLength;
                        // Month and year are taken from the start plus the user's cycle length.
                        // With Jan 29 and 28 days this gives Feb 26, so nMonth is 2.
                        predictInfo.nMonth = date.AddDays(nUserInputDays).Month;
                        predictInfo.nYear = date.AddDays(nUserInputDays).Year;
                        StatusString = InsertData(predictInfo);


                        //Fertility
                        var predictInfoFertility = new TBL_PredictFertilityOvuCycle();
                        // sqlite-net writes the generated key back into predictInfo on Insert, so
                        // this links the fertility row to the prediction just stored.
                        predictInfoFertility.nIDPredict = predictInfo.nID;
                        predictInfoFertility.dtCreated = DateTime.Now.ToLocalTime();
                        // Ovulation is 14 days before the next cycle start, with the fertile
                        // window from 3 days before to 1 day after it. For next start Jan 29 this
                        // gives ovulation Jan 15 and a window of Jan 12 to Jan 16.
                        predictInfoFertility.dtOvulationDate = predictInfo.dtEndDateWholeCycle.AddDays(-14);
                        predictInfoFertility.dtStartFertDate = predictInfoFertility.dtOvulationDate.AddDays(-3);
                        predictInfoFertility.dtEndFertDate = predictInfoFertility.dtOvulationDate.AddDays(1);
                        predictInfoFertility.ynRemindSet = false;

                        string StatusFertility = InsertData(predictInfoFertility);

                        // A pass succeeds only when both the period and the fertility insert do.
                        if (StatusString.Contains("Inserted") && StatusFertility.Contains("Inserted"))
                        {
                            ReturnValue = true;
                            countItem++;


                        }
                        else
                        {
                            ReturnValue = false;
                            StatusString = "Error";
                            ynFailed = true;

                        }
                    }
                    catch (Exception Eupdate)
                    {
                        string Stringvalue = (Eupdate.Message).ToString();
                        StatusString = "Error";
                        ynFailed = true;
                    }
                }




            }
            // "Error" when any loop pass failed, else the status of the last pass. An empty table
            // returns an empty string, which callers do not treat as "Inserted".
            return ynFailed ? "Error" : StatusString;
        }

        /// <summary>
        /// Opens a new connection on each call. The true argument makes sqlite-net store DateTime
        /// values as ticks, so date comparisons in queries compare tick counts.
        /// </summary>
        public SQLiteConnection GetConnection()
        {
            var connection = new SQLiteConnection(pathToDatabase, true);
            return connection;
        }
        /// <summary>
        /// Creates all four tables that the other methods query. The connection is disposed
        /// afterwards.
        /// </summary>
        protected void CreateDatabase()
        {
            var connection = GetConnection();
            using (connection)
            {               

                connection.CreateTable<TBL_Calculate_Cycle>();
                connection.CreateTable<TBL_Predict_Cycle>();
                connection.CreateTable<TBL_PredictFertilityOvuCycle>();
                connection.CreateTable<TBL_Reminders>();
            }
        }
        /// <summary>
        /// Returns "Inserted" or an "SQLite error: …" message, and never throws. Callers test the
        /// result with Contains("Inserted").
        /// </summary>
        public string InsertData(object insertObject)
        {
            string vStatus = "Inserted";
            var connection = GetConnection();
            try
            {
                using (connection)
                {
                    connection.Insert(insertObject);
                }
            
            }
            catch (Exception ex)
            {
                vStatus = String.Format("SQLite error: {0}", ex.Message);

            }
            return vStatus;
        }

        /// <summary>
        /// Returns true if a record with this id was deleted. Predictions then follow the remaining
        /// count: one record left means predictions are cleared and rebuilt from it, zero left
        /// means every table, reminders included, is emptied, and more than one left leaves
        /// predictions untouched.
        /// </summary>
        public bool DeleteListItemCalCycle(int nIDPassed)
        {
            bool ReturnValue = false;
            var connection = GetConnection();
            TableQuery<TBL_Calculate_Cycle> getCount = connection.Table<TBL_Calculate_Cycle>().Where(v => v.nID.Equals(nIDPassed));
            foreach (TBL_Calculate_Cycle oldRecords in getCount)
            {
                connection.Delete(oldRecords);
                ReturnValue = true;
            }

            TableQuery<TBL_Calculate_Cycle> getCountCat = connection.Table<TBL_Calculate_Cycle>();

            if (getCountCat.Count() <= 1)
            {
                if (getCountCat.Count() == 1)
                {
                    // Predictions and fertility rows are cleared before regeneration.
                    Delete_Predict_Cycle_Tables();
                    TBL_Calculate_Cycle oldRecords = getCountCat.ElementAt(0);
                    
                   // The remaining record serves as both the source row and the cycleInfoPassed
                   // argument, so its own cycle length sets the predicted month/year.
                   CheckDBForRecords(oldRecords);
                }
                else
                {
                    Delete_Predict_Cycle_TablesAll();
                }
           
            }
        return ReturnValue;
        }

        /// <summary>
        /// Removes only the prediction row. Fertility rows and reminders that point to it through
        /// nIDPredict stay in place.
        /// </summary>
        public bool DeleteListItemPredictCycle(int nIDPassed)
        {
            bool ReturnValue = false;
            var connection = GetConnection();
            TableQuery<TBL_Predict_Cycle> getCount = connection.Table<TBL_Predict_Cycle>().Where(v => v.nID.Equals(nIDPassed));
            foreach (TBL_Predict_Cycle oldRecords in getCount)
            {
                connection.Delete(oldRecords);
                ReturnValue = true;
            }
            return ReturnValue;
        }

        /// <summary>
        /// Clears predictions and fertility rows but keeps cycle records and reminders. Returns
        /// false if either DeleteAll throws.
        /// </summary>
        public bool Delete_Predict_Cycle_Tables()
        {

            bool ReturnValue = false;
            var connection = GetConnection();
            try
            {
                using (connection)
                {
                    connection.DeleteAll<TBL_Predict_Cycle>();
                    connection.DeleteAll<TBL_PredictFertilityOvuCycle>();
                    ReturnValue = true;
                }

            }
            catch (Exception Eupdate)
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }

        /// <summary>
        /// Empties all four tables while the database file and its schema remain.
        /// </summary>
        public bool Delete_Predict_Cycle_TablesAll()
        {

            bool ReturnValue = false;
            var connection = GetConnection();
            try
            {
                using (connection)
                {
                    connection.DeleteAll<TBL_Calculate_Cycle>();
                    connection.DeleteAll<TBL_Predict_Cycle>();
                    connection.DeleteAll<TBL_PredictFertilityOvuCycle>();
                    connection.DeleteAll<TBL_Reminders>();
                    
                    ReturnValue = true;
                }

            }
            catch (Exception Eupdate)
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }

        /// <summary>
        /// Clears cycle records only, leaving predictions, fertility rows and reminders as they
        /// are.
        /// </summary>
        public bool Delete_Calculate_Cycle_Tables()
        {

            bool ReturnValue = false;
            var connection = GetConnection();
            try
            {
                using (connection)
                {
                    connection.DeleteAll<TBL_Calculate_Cycle>();
                    ReturnValue = true;
                }

            }
            catch (Exception Eupdate)
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Removes the file itself, so a later CheckDatabase call recreates an empty schema.
        /// Returns false when no file exists.
        /// </summary>
        public bool DeleteDatabaseWhole()
        {
            bool ReturnValue = false;
            if (File.Exists(pathToDatabase))
            {
                File.Delete(pathToDatabase);
                ReturnValue = true;
            }
            return ReturnValue;
        }
        /// <summary>
        /// All cycle records, newest (highest nID) first.
        /// </summary>
        public List<TBL_Calculate_Cycle> GetPeriodData()
        {
            List<TBL_Calculate_Cycle> objReturn = new List<TBL_Calculate_Cycle>();
            var connection = GetConnection();


            TableQuery<TBL_Calculate_Cycle> item = connection.Table<TBL_Calculate_Cycle>().OrderByDescending(x => x.nID);
            foreach (TBL_Calculate_Cycle itemInfo in item)
            {

                objReturn.Add(itemInfo);

            }
            return objReturn;
        }

        /// <summary>
        /// All fertility rows in insertion order, the same order as the predictions they were
        /// generated with.
        /// </summary>
        public List<TBL_PredictFertilityOvuCycle> GetFertData()
        {
            List<TBL_PredictFertilityOvuCycle> objReturn = new List<TBL_PredictFertilityOvuCycle>();
            var connection = GetConnection();


            TableQuery<TBL_PredictFertilityOvuCycle> item = connection.Table<TBL_PredictFertilityOvuCycle>().OrderBy(x => x.nID);
            foreach (TBL_PredictFertilityOvuCycle itemInfo in item)
            {

                objReturn.Add(itemInfo);

            }
            return objReturn;
        }
        /// <summary>
        /// Filters in memory on the stored nMonth/nYear, not on the dates. Records whose nYear or
        /// nMonth is null never match.
        /// </summary>
        public List<TBL_Calculate_Cycle> GetPeriodDatesByCalendarDate(DateTime dtCalendarShow)
        {
            List<TBL_Calculate_Cycle> objReturn = new List<TBL_Calculate_Cycle>();
            var connection = GetConnection();


            TableQuery<TBL_Calculate_Cycle> item = connection.Table<TBL_Calculate_Cycle>().OrderByDescending(x => x.nID);

            for (int nI = 0; nI < item.Count(); nI++)
            {

                if (item.ElementAt(nI).nYear == dtCalendarShow.Year)
                {

                    if (item.ElementAt(nI).nMonth == dtCalendarShow.Month)
                    {

                        objReturn.Add(item.ElementAt(nI));
                    }



                }
            }
            return objReturn;
        }
        /// <summary>
        /// A fertile window that crosses a month boundary is returned only for the month in which
        /// it starts, for example Jan 30 to Feb 3 under January.
        /// </summary>
        public List<TBL_PredictFertilityOvuCycle> GetFertOvdByCalendarDate(DateTime dtCalendarShow)
        {
            List<TBL_PredictFertilityOvuCycle> objReturn = new List<TBL_PredictFertilityOvuCycle>();
            var connection = GetConnection();


            TableQuery<TBL_PredictFertilityOvuCycle> item = connection.Table<TBL_PredictFertilityOvuCycle>().OrderByDescending(x => x.nID);

            for (int nI = 0; nI < item.Count(); nI++)
            {

                if (item.ElementAt(nI).dtStartFertDate.Year == dtCalendarShow.Year)
                {

                    if (item.ElementAt(nI).dtStartFertDate.Month == dtCalendarShow.Month)
                    {

                        objReturn.Add(item.ElementAt(nI));
                    }
                    



                }
            }
            return objReturn;
        }


        /// <summary>
        /// Take(1) has no ordering, so the row returned is whichever SQLite yields first. On an
        /// empty table the list holds a single null entry.
        /// </summary>
        public List<TBL_Predict_Cycle> GetPeriodDataPreFirst()
        {
            List<TBL_Predict_Cycle> objReturn = new List<TBL_Predict_Cycle>();
            var connection = GetConnection();

            TBL_Predict_Cycle item = connection.Table<TBL_Predict_Cycle>().Take(1).FirstOrDefault();

            objReturn.Add(item);
            return objReturn;
        }
        /// <summary>
        /// Both bounds are inclusive. With a range of Mar 1 to Mar 31, a prediction from Feb 27 to
        /// Mar 3 is returned because it starts on or before Mar 31 and ends on or after Mar 1.
        /// </summary>
        public List<TBL_Predict_Cycle> GetCalendarDataPerMonth(DateTime txtDateChoosen, DateTime txtEndDates)
        {
            List<TBL_Predict_Cycle> objReturn = new List<TBL_Predict_Cycle>();
            var connection = GetConnection();
       
            // Predictions that overlap the range are returned, a period crossing either boundary
            // included.
            TableQuery<TBL_Predict_Cycle> item = connection.Table<TBL_Predict_Cycle>().Where(x =>x.dtStartDate <= txtEndDates && x.dtEndDate >= txtDateChoosen).OrderBy(x => x.nID);
            foreach (TBL_Predict_Cycle itemInfo in item)
            {
                objReturn.Add(itemInfo);

            }
            return objReturn;
        }
        /// <summary>
        /// Keeps rows whose start differs from dtEndDateWhole, which excludes predictions built
        /// from a zero-day period.
        /// </summary>
        public List<TBL_Predict_Cycle> GetPeriodDataPre()
        {
            List<TBL_Predict_Cycle> objReturn = new List<TBL_Predict_Cycle>();
            var connection = GetConnection();

            TableQuery<TBL_Predict_Cycle> item = connection.Table<TBL_Predict_Cycle>().Where(x => x.dtStartDate != x.dtEndDateWhole).OrderBy(x => x.nID);

            for (int nI = 0; nI < item.Count(); nI++)
            {

                // With nDay at 1, as CheckDBForRecords sets it, nI % 1 is always 0, so every row
                // is kept. With nDay 2, only even indices pass, since 2 % nI is never 1. A null
                // nDay makes both lifted comparisons false, so the row is skipped.
                if (nI % item.ElementAt(nI).nDay == 0)
                {

                    objReturn.Add(item.ElementAt(nI));
                }
                else if (item.ElementAt(nI).nDay % nI == 1)
                {
                    objReturn.Add(item.ElementAt(nI));
                }
            }


            return objReturn;
        }

        /// <summary>
        /// Same filter as GetPeriodDataPre, narrowed to one month and in ascending id order.
        /// </summary>
        public List<TBL_Predict_Cycle> GetPeriodDataPreLegend(DateTime dtCalendarShow)
        {
            List<TBL_Predict_Cycle> objReturn = new List<TBL_Predict_Cycle>();
            var connection = GetConnection();

            TableQuery<TBL_Predict_Cycle> item = connection.Table<TBL_Predict_Cycle>().Where(x => x.dtStartDate != x.dtEndDateWhole).OrderBy(x => x.nID);
            for (int nI = 0; nI < item.Count(); nI++)
            {

                // Year and month both come from dtStartDate.
                if (item.ElementAt(nI).dtStartDate.Year == dtCalendarShow.Year)
                {

                    if (item.ElementAt(nI).dtStartDate.Month == dtCalendarShow.Month)
                    {

                        objReturn.Add(item.ElementAt(nI));
                    }


                }
            }


            return objReturn;
        }
        /// <summary>
        /// Same selection as GetPeriodDataPreLegend but in descending id order, latest predictions
        /// first.
        /// </summary>
        public List<TBL_Predict_Cycle> GetPeriodDataPreMain(DateTime dtCalendarShow)
        {
            List<TBL_Predict_Cycle> objReturn = new List<TBL_Predict_Cycle>();
            var connection = GetConnection();

            TableQuery<TBL_Predict_Cycle> item = connection.Table<TBL_Predict_Cycle>().Where(x => x.dtStartDate != x.dtEndDateWhole).OrderByDescending(x => x.nID);
            for (int nI = 0; nI < item.Count(); nI++)
            {

                if (item.ElementAt(nI).dtStartDate.Year == dtCalendarShow.Year)
                {

                    if (item.ElementAt(nI).dtStartDate.Month == dtCalendarShow.Month)
                    {

                        objReturn.Add(item.ElementAt(nI));
                    }


                }
            }


            return objReturn;
        }
        /// <summary>
        /// nID is the primary key, so the list holds at most one row.
        /// </summary>
        public List<TBL_Predict_Cycle> GetPeriodPrebynID(int idPredictTBL )
        {
            List<TBL_Predict_Cycle> objReturn = new List<TBL_Predict_Cycle>();
            var connection = GetConnection();

             TableQuery<TBL_Predict_Cycle> item = connection.Table<TBL_Predict_Cycle>().Where(x => x.nID == idPredictTBL).OrderBy(x => x.nID);

            for (int i = 0; i < item.Count(); i++)
            {
                objReturn.Add(item.ElementAt(i));
            }


            return objReturn;
        }
        /// <summary>
        /// All fertility rows linked to one prediction. Predictions generated by CheckDBForRecords
        /// each have one such row.
        /// </summary>
        public List<TBL_PredictFertilityOvuCycle> GetFertPrebynID(int idPredictTBL)
        {
            List<TBL_PredictFertilityOvuCycle> objReturn = new List<TBL_PredictFertilityOvuCycle>();
            var connection = GetConnection();

            TableQuery<TBL_PredictFertilityOvuCycle> item = connection.Table<TBL_PredictFertilityOvuCycle>().Where(x => x.nIDPredict == idPredictTBL).OrderBy(x => x.nID);

            for (int i = 0; i < item.Count(); i++)
            {
                objReturn.Add(item.ElementAt(i));
            }


            return objReturn;
        }

        /// <summary>
        /// Reminders are matched on nIDPredict, in insertion order.
        /// </summary>
        public List<TBL_Reminders> GetReminderBynPredictID(int idPredictTBL)
        {
            List<TBL_Reminders> objReturn = new List<TBL_Reminders>();
            var connection = GetConnection();

            TableQuery<TBL_Reminders> item = connection.Table<TBL_Reminders>().Where(x => x.nIDPredict == idPredictTBL).OrderBy(x => x.nID);

            for (int i = 0; i < item.Count(); i++)
            {
                objReturn.Add(item.ElementAt(i));
            }


            return objReturn;
        }
        /// <summary>
        /// True only when InsertData reports "Inserted". The prediction's ynRemindSet flag is not
        /// changed here.
        /// </summary>
        public bool AddReminderBynPredictID(TBL_Reminders objPredictTBL)
        {
            bool ReturnValue = false;
            string StatusString = "";
            StatusString = InsertData(objPredictTBL);
            if (StatusString.Contains("Inserted"))
            {
                ReturnValue = true;
            }


            return ReturnValue;
        }

    }
    //tables
    public class TBL_Calculate_Cycle
    {


        /// <summary>
        /// sqlite-net assigns this key on insert, and it is the value DeleteListItemCalCycle looks
        /// up.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int nID { get; set; }
        public DateTime dtCreated { get; set; }
        /// <summary>
        /// The first stored record's start is where prediction generation begins.
        /// </summary>
        public DateTime dtStartDate { get; set; }
        /// <summary>
        /// The difference from dtStartDate gives the period length copied into every prediction.
        /// </summary>
        public DateTime dtEndDate { get; set; }
        public DateTime dtEndDateWhole { get; set; }
        /// <summary>
        /// Nullable columns: a null cycle length converts to 0 in CheckDBForRecords.
        /// </summary>
        public int? nCycleLength { get; set; }
        public int? nDaysTotal { get; set; }
        /// <summary>
        /// Month and year are stored separately and read only by GetPeriodDatesByCalendarDate.
        /// </summary>
        public int? nMonth { get; set; }
        public float? nYear { get; set; }
    }
    public class TBL_Predict_Cycle
    {


        /// <summary>
        /// This id becomes nIDPredict in the fertility and reminder tables.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int nID { get; set; }
        public DateTime dtCreated { get; set; }
        public DateTime dtStartDate { get; set; }
        /// <summary>
        /// dtEndDate and dtEndDateWhole are set to the same value, start plus the period length.
        /// </summary>
        public DateTime dtEndDate { get; set; }
        public DateTime dtEndDateWhole { get; set; }
        /// <summary>
        /// Start of the next predicted cycle, from which ovulation is counted back 14 days.
        /// </summary>
        public DateTime dtEndDateWholeCycle { get; set; }
        /// <summary>
        /// Set to 1 by CheckDBForRecords, or null when the source nDaysTotal is null. It serves as
        /// the divisor in GetPeriodDataPre.
        /// </summary>
        public int? nDay { get; set; }
        public int? nCycleLength { get; set; }
        public int? nMonth { get; set; }
        public float? nYear { get; set; }
        /// <summary>
        /// Initialised to false on generation.
        /// </summary>
        public bool ynRemindSet { get; set; }
    }
    public class TBL_PredictFertilityOvuCycle
    {


        [PrimaryKey, AutoIncrement]
        public int nID { get; set; }
        /// <summary>
        /// Key of the TBL_Predict_Cycle row this window was generated for.
        /// </summary>
        public int nIDPredict { get; set; }
        public DateTime dtCreated { get; set; }
        public DateTime dtOvulationDate { get; set; }
        /// <summary>
        /// The fertile window runs from 3 days before ovulation to 1 day after it.
        /// </summary>
        public DateTime dtStartFertDate { get; set; }
        public DateTime dtEndFertDate { get; set; }
        public bool ynRemindSet { get; set; }
    }
    public class TBL_Reminders
    {


        /// <summary>
        /// Besides its own key, a reminder row holds only the id of its prediction.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int nID { get; set; }
        public int nIDPredict { get; set; }
    }

    

}
