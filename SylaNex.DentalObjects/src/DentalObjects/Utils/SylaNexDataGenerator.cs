/*
 * Builds a SQL script of random test data for one dental laboratory, using backtick-quoted
 * identifiers, and writes it to a file. Generate picks the output path, the work-params file and
 * the row counts. GenerateDatabaseData joins the practice, patient, technician and treatment
 * sections in that order, because treatment rows refer to ids from the first three. Each table
 * generator fills one builder with value tuples and moves them into another as a multi-row INSERT
 * whenever 100 rows have gathered or the last row is reached. Small helpers draw letters, digits,
 * dates, tooth ids and list entries from one shared Random, and the treatment section repeats the
 * hash, content and file name of one loaded work-params file across its tables.
 */
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using System;
using System.IO;
using System.Text;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Every member is static, so the class is used without an instance, and every generator shares
    /// the same rnd and batch size.
    /// </summary>
    public class SylaNexDataGenerator
    {
        /// <summary>
        /// No seed is given, so each run produces different data and a script cannot be regenerated
        /// exactly. All generators draw from this one instance, so the values one method gets
        /// depend on how many draws the earlier calls made.
        /// </summary>
        private static readonly Random rnd = new Random();
        /// <summary>
        /// Upper bound on tuples per INSERT statement. Every table generator closes its batch when
        /// its running row count reaches a multiple of this value.
        /// </summary>
        private static readonly int MaxValuesPerLine = 100;

        /// <summary>
        /// 16 entries, picked uniformly by GenerateWorkTypeSN for the toothwork WorkTypeSN column.
        /// Entries are placed inside single quotes without escaping, so they must not contain a
        /// quote character.
        /// </summary>
        public static readonly string[] WorkTypeSNs =
        [
            "AnatomicCrown",
            "Coping",
            "OverpressCrown",
            "ProvisionalCrown",
            "OffsetCoping",
            "MockupTooth",
            "AnatomicPontic",
            "ReducedPontic",
            "OverpressPontic",
            "ProvisionalPontic",
            "AnatomicInlay",
            "OffsetInlay",
            "Veneer",
            "AnatomicWaxup",
            "ReducedWaxup",
            "WaxupPontic"
        ];

        /// <summary>
        /// 19 entries, picked uniformly by GenerateMaterial for the toothwork MaterialSN column.
        /// The same no-quote rule applies as for WorkTypeSNs.
        /// </summary>
        public static readonly string[] MaterialSNs =
        [
            "LS2",
            "LS2_3ax",
            "GCER",
            "GCER_3ax",
            "FSP",
            "FSP_3ax",
            "HC",
            "HC_3ax",
            "ZI",
            "ZI_3ax",
            "COMP",
            "COMP_3ax",
            "PMMA",
            "PMMA_3ax",
            "WAX",
            "WAX_3ax",
            "NP",
            "NP_3ax",
            "NP_L"
        ];

        /// <summary>
        /// 16 entries, picked uniformly by GenerateToothColor as the value of each ToothColor
        /// parameter row.
        /// </summary>
        public static readonly string[] ToothColors =
        [
            "A1",
            "A2",
            "A3",
            "A3.5",
            "A4",
            "B1",
            "B2",
            "B3",
            "B4",
            "C1",
            "C2",
            "C3",
            "C4",
            "D2",
            "D3",
            "D4"
        ];

        /// <summary>
        /// Writes SylaNex_V3_data.sql into the current working directory, replacing any existing
        /// file, with 200 practices, 200 patients per practice (40,000 patient rows), 100
        /// technicians and 100 treatments.
        /// </summary>
        public static void Generate()
        {
            // This is the process working directory, which need not be the folder of the
            // executable.
            var currentWorkingDir = Directory.GetCurrentDirectory();
            var outputFilePath = Path.Combine(currentWorkingDir, "SylaNex_V3_data.sql");
            // The path is read from settings and handed on unchanged. GenerateTreatments loads it
            // only when the treatment count is above zero.
            var workParamsDbFile = Config.ApplicationSettings.WorkParamsDB;
            // The arguments map by position: 200 practices, 200 patients per practice, 100
            // technicians and 100 treatments. With a batch size of 100, each treatment-related
            // table gets exactly one INSERT statement.
            GenerateDatabaseData(outputFilePath, workParamsDbFile, 200, 200, 100, 100);
        }

        /// <summary>
        /// Builds the whole script in memory and writes it in one call. Every generated id here
        /// assumes a single laboratory with id 0.
        /// </summary>
        public static void GenerateDatabaseData(string outputFilePath,
                                                string workParamsDbFilePath,
                                                int practicePerLab,
                                                int patientPerPractice,
                                                int technicianPerLab,
                                                int treatmentCount)
        {
            // The whole script is assembled here before anything touches the disk, so an exception
            // raised while generating leaves any existing output file as it was.
            var sb = new StringBuilder();

            // With one laboratory, every lab_id written by the section generators is 0, and
            // rnd.Next(0, 1) in GenerateTreatments always picks 0.
            const int LaboratoryCount = 1; // always one

            // Treatment rows carry practice, patient and technician ids, so those tables are
            // emitted ahead of the treatment block.
            var practicesLines = GeneratePractices(LaboratoryCount, practicePerLab);
            // The sections are built independently. GenerateTreatments takes its ids from the same
            // counts by range rather than by reading the generated rows.
            var patientLines = GeneratePatients(LaboratoryCount, practicePerLab, patientPerPractice);
            var techLines = GenerateTechnicians(LaboratoryCount, technicianPerLab);
            // When treatmentCount is above zero, practicePerLab, patientPerPractice and
            // technicianPerLab must each be at least 1, or rnd.Next throws while picking ids.
            var treatmentLines = GenerateTreatments(workParamsDbFilePath, LaboratoryCount, practicePerLab, patientPerPractice,
                                                    technicianPerLab, treatmentCount);

            // A newline goes between sections even when a section is empty, so a zero count leaves
            // only a blank line in its place.
            sb.Append(practicesLines);
            sb.Append(Environment.NewLine);
            sb.Append(patientLines);
            sb.Append(Environment.NewLine);
            sb.Append(techLines);
            sb.Append(Environment.NewLine);
            sb.Append(treatmentLines);

            // Creates the file or overwrites it whole. The script is held as one string first, so
            // memory use grows with the row counts.
            File.WriteAllText(outputFilePath, sb.ToString());
        }

        #region Assets

        /// <summary>
        /// Letters only, first one upper case. When the bounds differ, length is rnd.Next(min, max)
        /// - 1, so (3, 10) gives 2 to 8 characters. A negative length, such as -1 from (0, 3000),
        /// leaves the loop unrun and returns an empty string.
        /// </summary>
        public static string GenerateString(int minLength, int maxLength)
        {
            // Equal bounds skip both the random draw and the minus one, so (8, 8) gives exactly 8
            // characters while (8, 9) gives 7.
            int length;
            if (minLength == maxLength)
                length = minLength;
            else
                length = rnd.Next(minLength, maxLength) - 1;

            // The output uses only A-Z and a-z and never a quote or backslash. This is why callers
            // wrap it in single quotes without escaping.
            var sb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // Each upper bound adds 1 because rnd.Next excludes it, which makes 'Z' and 'z'
                // reachable. The int result is cast back to char.
                if (i == 0)
                {
                    // first character capital
                    char ch = (char)rnd.Next('A', 'Z' + 1);
                    sb.Append(ch);
                }
                else
                {
                    char ch = (char)rnd.Next('a', 'z' + 1);
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same length rule as GenerateString. (8, 8) yields exactly 8 digits, while (1, 3) yields
        /// 0 or 1 digit.
        /// </summary>
        public static string GenerateNumberSequence(int minLength, int maxLength)
        {
            int length;
            if (minLength == maxLength)
                length = minLength;
            else
                length = rnd.Next(minLength, maxLength) - 1;

            // Digits only. The result stays a string, so leading zeros are kept.
            var sb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // Adding 1 to '9' makes 9 reachable, so each position is one of the ten digits 0
                // to 9.
                char ch = (char)rnd.Next('0', ('9' + 1));
                sb.Append(ch);
            }
            return sb.ToString();
        }

        public static string GenerateCity()
        {
            // rnd.Next(5, 40) minus one gives 4 to 38 letters.
            return GenerateString(5, 40);
        }

        public static string GenerateZipCode()
        {
            // Always 8 digits, possibly starting with 0.
            return GenerateNumberSequence(8, 8);
        }

        public static string GenerateStreet()
        {
            // 7 to 38 letters, by the GenerateString length rule.
            string name = GenerateString(8, 40);
            // Can be empty, in which case the street ends in a trailing space.
            string hn = GenerateNumberSequence(1, 3);
            // GenerateNumberSequence(1, 3) yields 0 or 1 digit, so a street is a name, a space and
            // at most one digit, such as Abcdefg 4.
            return name + " " + hn;
        }

        public static string GenerateEmail()
        {
            // 3 to 13 letters for the name and 3 to 7 for the domain.
            string name = GenerateString(4, 15);
            string domain = GenerateString(4, 9);
            // Every address ends in the fixed .de suffix. Because the parts are letters only, the
            // address needs no escaping inside quotes.
            return name + "@" + domain + ".de";
        }

        /// <summary>
        /// Years run from minYear to the current year minus 2 because the upper bound of rnd.Next
        /// is exclusive. Days stop at 26, so every month is valid without checking its length.
        /// </summary>
        public static DateTime GenerateDate(int minYear = 1960)
        {
            // rnd.Next throws ArgumentOutOfRangeException if minYear exceeds the current year
            // minus 1. GenerateTreatments passes 2000, so treatment dates fall from 2000 to two
            // years before now.
            int year = rnd.Next(minYear, DateTime.Now.Year - 1);
            // The exclusive bound 13 gives months 1 to 12.
            int month = rnd.Next(1, 13);
            int day = rnd.Next(1, 27);
            // No time is set, so every formatted value ends in 00:00:00.
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Two-digit id from arch 1..4 and position 1..8. Arch 3 with position 6 gives 36.
        /// </summary>
        public static int GenerateToothId()
        {
            // rnd.Next(1, 5) gives 1 to 4 and rnd.Next(1, 9) gives 1 to 8. The ids therefore range
            // from 11 to 48 and never contain a 0 or a 9.
            int arch = rnd.Next(1, 5);
            int nr = rnd.Next(1, 9);
            // Both parts are single digits, so joining their strings gives the same value as arch
            // * 10 + nr.
            return int.Parse(arch.ToString() + nr.ToString());
        }

        public static string GenerateWorkTypeSN()
        {
            // Passing Length as the exclusive bound makes every index reachable with equal chance
            // and keeps all picks in range.
            return WorkTypeSNs[rnd.Next(0, WorkTypeSNs.Length)];
        }

        public static string GenerateMaterial()
        {
            // Same uniform pick as GenerateWorkTypeSN, over the 19 material entries.
            return MaterialSNs[rnd.Next(0, MaterialSNs.Length)];
        }

        public static string GenerateToothColor()
        {
            // Same uniform pick, over the 16 color entries.
            return ToothColors[rnd.Next(0, ToothColors.Length)];
        }

        /// <summary>
        /// Laboratory ids start at 0 here, while practice, patient and technician ids below start
        /// at 1.
        /// </summary>
        public static string GenerateLaboratories(string databaseName, int laboratoryCount)
        {
            // sb collects finished statements and sb2 the tuples of the batch still open. Every
            // table generator below repeats this two-builder pattern.
            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            // This counts all rows written so far, across batches, so the modulo test fires at row
            // 100, 200 and so on.
            var writtenValueCount = 0;
            // Backticks are doubled so the name stays inside the quoted identifier.
            var escapedDatabaseName = databaseName?.Replace("`", "``");

            // A laboratoryCount of 0 skips the loop and returns an empty string without a separate
            // early return.
            for (var i = 0; i < laboratoryCount; i++)
            {
                //id,name,language,country,city,zip,street
                var id = i;

                // 2 to 8 letters, by the GenerateString length rule.
                string name = GenerateString(3, 10);
                string language = "de";
                string country = "DE";
                string city = GenerateCity();
                string zip = GenerateZipCode();
                string street = GenerateStreet();
                GenerateEmail();

                sb2.Append("(");
                sb2.Append(id);
                sb2.Append(",");
                sb2.Append("'" + name + "'");
                sb2.Append(",");
                sb2.Append("'" + language + "'");
                sb2.Append(",");
                sb2.Append("'" + country + "'");
                sb2.Append(",");
                sb2.Append("'" + city + "'");
                sb2.Append(",");
                sb2.Append("'" + zip + "'");
                sb2.Append(",");
                sb2.Append("'" + street + "'");
                sb2.Append(")");

                writtenValueCount++;
                // Only the last iteration can close a batch of fewer than 100 rows, which moves
                // the leftover tuples out of sb2. The non-short-circuit | in the test below gives
                // the same result as || here, since both operands are plain bools.
                var isLastElement = (i + 1) == laboratoryCount;

                // Rows are batched. Every 100th row or the final row closes one multi-row INSERT,
                // and otherwise a comma separates the next tuple. 250 rows give statements of 100,
                // 100 and 50 rows.
                if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                {
                    // Unlike the other generators, this table name carries the database name, so
                    // the statement does not depend on which database is current in the session
                    // that runs the script.
                    var query = "INSERT INTO `" + escapedDatabaseName +
                                "`.`laboratories`(`id`,`name`,`language`,`country`,`city`,`zip`,`street`) " +
                                "VALUES " + sb2.ToString() + ";";
                    sb.Append(query);
                    sb.Append(Environment.NewLine);
                    // Clearing starts the next batch. After the final row this leaves sb2 empty.
                    sb2.Clear();
                }
                else
                {
                    // The separator is only added when the batch stays open, so no statement ends
                    // with a trailing comma.
                    sb2.Append(",");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes practice rows into the clients table, ten columns ending with a flags value of 0.
        /// With 200 practices under one laboratory, the ids run from 1 to 200 and the rows form two
        /// statements of 100.
        /// </summary>
        public static string GeneratePractices(int laboratoryCount, int practicePerLab)
        {
            // An empty string means no INSERT is emitted. A laboratoryCount of 0 also yields an
            // empty string, because the loops never run.
            if (practicePerLab == 0)
                return "";

            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            var writtenValueCount = 0;

            for (var i = 0; i < laboratoryCount; i++)
            {
                for (var j = 0; j < practicePerLab; j++)
                {
                    // Practice ids restart at 1 for every laboratory, so only the pair of lab id
                    // and practice id differs across rows.
                    var labId = i;
                    var practiceId = j + 1;

                    string name = GenerateString(3, 10);
                    string language = "de";
                    string country = "DE";
                    string city = GenerateCity();
                    string zip = GenerateZipCode();
                    string street = GenerateStreet();
                    // 3 to 13 letters, then @, 3 to 7 letters and .de.
                    string email = GenerateEmail();

                    sb2.Append("(");
                    sb2.Append(labId);
                    sb2.Append(",");
                    sb2.Append(practiceId);
                    sb2.Append(",");
                    sb2.Append("'" + name + "'");
                    sb2.Append(",");
                    sb2.Append("'" + language + "'");
                    sb2.Append(",");
                    sb2.Append("'" + country + "'");
                    sb2.Append(",");
                    sb2.Append("'" + city + "'");
                    sb2.Append(",");
                    sb2.Append("'" + zip + "'");
                    sb2.Append(",");
                    sb2.Append("'" + street + "'");
                    sb2.Append(",");
                    sb2.Append("'" + email + "'");
                    sb2.Append(",");
                    sb2.Append("0");
                    sb2.Append(")");

                    writtenValueCount++;
                    // Both loop indexes must be at their ends. With more than one laboratory, a
                    // partial batch stays open across laboratory boundaries until the very last
                    // row.
                    var isLastElement = ((i + 1) == laboratoryCount && (j + 1) == practicePerLab);

                    if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                    {
                        var query = "INSERT INTO `clients`" +
                                    "(`lab_id`,`practice_id`,`name`,`language`,`country`,`city`,`zip`,`street`,`email`,`flags`) " +
                                    "VALUES " + sb2.ToString() + ";";

                        sb.Append(query);
                        sb.Append(Environment.NewLine);
                        sb2.Clear();
                    }
                    else
                    {
                        sb2.Append(",");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Patient ids restart at 1 in every practice, so a patient is told apart only by lab,
        /// practice and patient id together. The defaults give 200 × 200 = 40,000 rows.
        /// </summary>
        public static string GeneratePatients(int laboratoryCount, int practicePerLab, int patientPerPractice)
        {
            // Also yields an empty string when laboratoryCount or practicePerLab is 0.
            if (patientPerPractice == 0)
                return "";

            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            var writtenValueCount = 0;

            for (var i = 0; i < laboratoryCount; i++)
            {
                for (var j = 0; j < practicePerLab; j++)
                {
                    for (var k = 0; k < patientPerPractice; k++)
                    {
                        var labId = i;
                        var practiceId = j + 1;
                        var patientId = k + 1;

                        string fName = GenerateString(3, 10);
                        string lName = GenerateString(3, 12);
                        // Birth dates fall from 1960 to two years before the current year.
                        DateTime dateOfBirth = GenerateDate();

                        sb2.Append("(");
                        sb2.Append(labId);
                        sb2.Append(",");
                        sb2.Append(practiceId);
                        sb2.Append(",");
                        sb2.Append(patientId);
                        sb2.Append(",");
                        sb2.Append("'" + fName + "'");
                        sb2.Append(",");
                        sb2.Append("'" + lName + "'");
                        sb2.Append(",");
                        // The fixed format yields a string such as 1985-04-12 00:00:00, since
                        // GenerateDate sets no time.
                        sb2.Append("'" + dateOfBirth.ToString("yyyy-MM-dd HH:mm:ss") + "'");

                        sb2.Append(")");

                        writtenValueCount++;
                        // Only the very last patient overall closes a partial batch, so batches
                        // span practice boundaries.
                        var isLastElement = ((i + 1) == laboratoryCount && (j + 1) == practicePerLab && (k + 1) == patientPerPractice);

                        // For 40,000 rows the test fires at every hundredth row, and the final row
                        // also lands on a multiple of 100. The result is 400 full statements with
                        // no partial batch.
                        if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                        {
                            var query = "INSERT INTO `patients`" +
                                        "(`lab_id`,`practice_id`,`patient_id`,`fname`,`lname`,`dateOfBirth`) " +
                                        "VALUES " + sb2.ToString() + ";";

                            sb.Append(query);
                            sb.Append(Environment.NewLine);
                            sb2.Clear();
                        }
                        else
                        {
                            sb2.Append(",");
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Technician ids run from 1 to technicianPerLab within each laboratory.
        /// </summary>
        public static string GenerateTechnicians(int laboratoryCount, int technicianPerLab)
        {
            if (technicianPerLab == 0)
                return "";

            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            var writtenValueCount = 0;

            for (var i = 0; i < laboratoryCount; i++)
            {
                for (var j = 0; j < technicianPerLab; j++)
                {
                    var labId = i;
                    var techId = j + 1;
                    // First names have 2 to 8 letters and last names 2 to 10 letters.
                    string fName = GenerateString(3, 10);
                    string lName = GenerateString(3, 12);

                    sb2.Append("(");
                    sb2.Append(labId);
                    sb2.Append(",");
                    sb2.Append(techId);
                    sb2.Append(",");
                    sb2.Append("'" + fName + "'");
                    sb2.Append(",");
                    sb2.Append("'" + lName + "'");
                    sb2.Append(")");

                    writtenValueCount++;
                    var isLastElement = ((i + 1) == laboratoryCount && (j + 1) == technicianPerLab);

                    // With 100 technicians, the modulo test and the last-row test fire together on
                    // the final row, which writes one 100-row statement.
                    if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                    {
                        var query = "INSERT INTO `technicians`" +
                                    "(`lab_id`,`tech_id`,`fname`,`lname`) " +
                                    "VALUES " + sb2.ToString() + ";";

                        sb.Append(query);
                        sb.Append(Environment.NewLine);
                        sb2.Clear();
                    }
                    else
                    {
                        sb2.Append(",");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits in this order: workparamsdata, workparamsinfo and workparamsinfolocal, then
        /// treatment, toothwork and treatmentvaluedparameters. Each later table refers to ids
        /// 1..treatmentCount produced by the earlier ones.
        /// </summary>
        public static string GenerateTreatments(string workParamsDbFilePath,
                                                int laboratoryCount,
                                                int practicePerLab,
                                                int patientPerPractice,
                                                int technicianPerLab,
                                                int treatmentCount)
        {
            // Returning before FromFile means the work-params file is not read at all when no
            // treatments are requested.
            if (treatmentCount == 0)
                return "";

            var sb = new StringBuilder();
            var writtenValueCount = 0;
            var sb2 = new StringBuilder();

            // The cast throws InvalidCastException if FromFile returns any other type.
            var workParamInfo = (WorkParamsInfoLocal)WorkParamsInfoHelper.FromFile(workParamsDbFilePath, true, true);

            // data-rows
            var workparamsString = GenerateWorkParamsData(workParamInfo.WorkParamsData);
            // The data row goes first. It holds the hash that every workparamsinfo row written
            // next refers to.
            sb.Append(workparamsString);
            sb.Append(Environment.NewLine);

            // data-rows
            var workParamInfoString = GenerateWorkParamsInfo(workParamInfo, treatmentCount);
            // This newline separates the work-params tables from the treatment statements.
            sb.Append(workParamInfoString);
            sb.Append(Environment.NewLine);

            for (var i = 0; i < treatmentCount; i++)
            {
                var id = i + 1;

                // Always 0 while LaboratoryCount is 1.
                var srcLab = rnd.Next(0, laboratoryCount);
                // The exclusive upper bound limits picks to 1..count-1, so with 200 practices the
                // ids are 1 to 199. A count of 1 always yields 1.
                var srcPractice = rnd.Next(1, practicePerLab);
                // Patients and technicians follow the same exclusive-bound rule. For example, 200
                // patients per practice give patient ids 1 to 199.
                var srcPatient = rnd.Next(1, patientPerPractice);
                var srcTechnician = rnd.Next(1, technicianPerLab);

                var date = GenerateDate(2000);
                var dateFormated = date.ToString("yyyy-MM-dd HH:mm:ss");
                // Set equal to the treatment id, so each t_schaleId value is distinct.
                var SchaleId = id;
                // Between 0 and 2998 lowercase-tailed letters, and empty when rnd.Next returns 0.
                var Notes = GenerateString(0, 3000);
                var moonlighting = 0;
                var flags = 16;
                var lockedby = "";
                var imported_from_path = "";
                // A fresh GUID for each row, so projectGUID values differ across treatments and
                // across runs.
                var projectGUID = Guid.NewGuid().ToString();
                // Every treatment carries the same hash, because all of them share the one file
                // loaded above.
                var workparamsSHA = workParamInfo.HashSHA1;
                // These empty values, and the ones below, are written as '' literals, not as NULL.
                var workparamsSignature = "";
                var importedOrderId = "";
                var importdebuginformation = "";

                var ds_status = "";
                var midc_status = "";
                var dscore_status = "";
                // Matches the workparamsinfo row with the same id, which GenerateWorkParamsInfo
                // writes for 1..treatmentCount.
                var workParamInfoId = id;

                // srcLab and srcPractice are written twice: once as the practice key and once as
                // the patient's lab and practice. The chosen patient therefore always sits under
                // the chosen practice. The technician key also reuses srcLab.
                sb2.Append("(");
                sb2.Append(id);
                sb2.Append(",");
                sb2.Append(srcLab);
                sb2.Append(",");
                sb2.Append(srcPractice);
                sb2.Append(",");
                sb2.Append(srcLab);
                sb2.Append(",");
                sb2.Append(srcPractice);
                sb2.Append(",");
                sb2.Append(srcPatient);
                sb2.Append(",");
                sb2.Append(srcLab);
                sb2.Append(",");
                sb2.Append(srcTechnician);
                sb2.Append(",");
                sb2.Append("'" + dateFormated + "'");
                sb2.Append(",");
                sb2.Append(SchaleId);
                sb2.Append(",");
                // Notes are letters only, so the quoted literal needs no escaping.
                sb2.Append("'" + Notes + "'");
                sb2.Append(",");
                sb2.Append(moonlighting);
                sb2.Append(",");
                sb2.Append(flags);
                sb2.Append(",");
                sb2.Append("'" + lockedby + "'");
                sb2.Append(",");
                sb2.Append("'" + imported_from_path + "'");
                sb2.Append(",");
                sb2.Append("'" + projectGUID + "'");
                sb2.Append(",");
                sb2.Append("'" + workparamsSHA + "'");
                sb2.Append(",");
                sb2.Append("'" + workparamsSignature + "'");
                sb2.Append(",");
                sb2.Append("'" + importedOrderId + "'");
                sb2.Append(",");
                sb2.Append("'" + importdebuginformation + "'");
                sb2.Append(",");
                sb2.Append("'" + ds_status + "'");
                sb2.Append(",");
                sb2.Append(workParamInfoId);
                sb2.Append(",");
                sb2.Append("'" + midc_status + "'");
                sb2.Append(",");
                sb2.Append("'" + dscore_status + "'");
                sb2.Append(")");

                writtenValueCount++;
                var isLastElement = ((i + 1) == treatmentCount);

                // With the default 100 treatments, one statement holds all rows. A count of 250
                // would give statements of 100, 100 and 50.
                if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                {
                    // 24 columns, matched by position to the 24 values appended above. Adding or
                    // moving a value means changing both lists together.
                    var query = "INSERT INTO `treatment`" +
                                "(`treatment_id`,`practice_lab_id`,`practice_pr_id`,`patient_lab_id`,`patient_practice_id`,`patient_patient_id`,`tech_lab_id`,`tech_tech_id`,`t_date`," +
                                "`t_schaleId`,`t_Notes`,`moonlighting`,`flags`,`lockedby`,`imported_from_path`,`projectGUID`,`workParamsSHA`,`workParamsSignature`,`importedOrderId`,`importDebugInformation`,`ds_status`,`workParamInfoId`,`midc_status`,`dscore_status`" +
                                ") VALUES " + sb2.ToString() + ";";

                    sb.Append(query);
                    sb.Append(Environment.NewLine);
                    sb2.Clear();
                }
                else
                {
                    sb2.Append(",");
                }
            }

            // Tooth work and valued parameters come after the treatment inserts because their
            // treatment_id values point at the ids 1 to treatmentCount written above.
            var toothworkString = GenerateToothWork(treatmentCount);
            sb.Append(toothworkString);
            sb.Append(Environment.NewLine);

            var treatmentValuedParametersString = GenerateTreatmentValuedParameters(treatmentCount);
            sb.Append(treatmentValuedParametersString);
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }

        /// <summary>
        /// Writes two tables with one row per treatment id. All rows share the same data hash and a
        /// fixed modification date.
        /// </summary>
        public static string GenerateWorkParamsInfo(WorkParamsInfoLocal wp, int treatmentCount)
        {
            // A treatmentCount of 0 runs neither loop, so only the blank separator line is
            // returned. GenerateTreatments never makes this call with 0.
            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            var writtenValueCount = 0;

            for (var i = 0; i < treatmentCount; i++)
            {
                var id = i + 1;
                // This is the hash of the single data row written by GenerateWorkParamsData,
                // repeated in every row.
                var workParamsDataHash = wp.WorkParamsData.Hash;
                // A constant literal, so every row carries the same modification date whatever day
                // the script is made.
                var lastModificationDate = "2020-07-30 10:00:55";

                sb2.Append("(");
                sb2.Append(id);
                sb2.Append(",");
                sb2.Append("'" + workParamsDataHash + "'");
                sb2.Append(",");
                sb2.Append("'" + lastModificationDate + "'");
                sb2.Append(")");

                writtenValueCount++;
                var isLastElement = ((i + 1) == treatmentCount);

                if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                {
                    var query = "INSERT INTO `workparamsinfo`" +
                                "(`id`,`workParamsDataHash`,`lastModificationDate`" +
                                ") VALUES " + sb2.ToString() + ";";

                    sb.Append(query);
                    sb.Append(Environment.NewLine);
                    sb2.Clear();
                }
                else
                {
                    sb2.Append(",");
                }
            }

            // The batch counter restarts for the second table. sb2 is already empty because the
            // last row of the first loop cleared it.
            writtenValueCount = 0;
            // A blank line separates the statements of the two tables.
            sb.Append(Environment.NewLine);

            for (var j = 0; j < treatmentCount; j++)
            {
                // The ids again run from 1 to treatmentCount, giving one local row for each
                // workparamsinfo row with the same id.
                var id = j + 1;
                // Backslashes are doubled and single quotes backslash-escaped so the path stays
                // one quoted literal. C:\a'b becomes C:\\a\'b.
                var fileName = wp.FullFileName.Replace(@"\", "\\\\").Replace("'", "\\'");

                sb2.Append("(");
                sb2.Append(id);
                sb2.Append(",");
                sb2.Append("'" + fileName + "'");
                sb2.Append(")");

                writtenValueCount++;
                var isLastElement = ((j + 1) == treatmentCount);

                if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                {
                    var query = "INSERT INTO `workparamsinfolocal`" +
                                "(`id`,`fileName`" +
                                ") VALUES " + sb2.ToString() + ";";

                    sb.Append(query);
                    sb.Append(Environment.NewLine);
                    sb2.Clear();
                }
                else
                {
                    sb2.Append(",");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// A single row holding the raw bytes as a hex literal: bytes 0A 1B become x'0A1B'. Empty
        /// content gives x''.
        /// </summary>
        public static string GenerateWorkParamsData(WorkParamsData data)
        {
            // The whole file content goes into a single statement without batching, so its length
            // grows with the file: N bytes become 2N hex digits.
            var sb = new StringBuilder();

            // BitConverter.ToString yields "0A-1B", and removing the dashes leaves the digits a
            // hex literal expects.
            string hex = BitConverter.ToString(data.ContentRaw).Replace("-", "");

            sb.Append("(");
            // This is the same hash that GenerateWorkParamsInfo writes into workParamsDataHash.
            sb.Append("'" + data.Hash + "'");
            sb.Append(",");
            // The x'' form is a hex literal, so the raw bytes need no quote escaping.
            sb.Append("x'" + hex + "'");
            sb.Append(")");

            var query = "INSERT INTO `workparamsdata`" +
                        "(`hash`,`content`" +
                        ") VALUES " + sb.ToString() + ";";

            return query;
        }

        /// <summary>
        /// Writes one toothwork row per treatment, each with a random tooth, work type and
        /// material.
        /// </summary>
        public static string GenerateToothWork(int treatmentCount)
        {
            if (treatmentCount == 0)
                return "";

            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            var writtenValueCount = 0;

            for (var i = 0; i < treatmentCount; i++)
            {
                var id = i + 1;
                // Used as treatment_id, so tooth work i+1 belongs to treatment i+1, one tooth per
                // treatment.
                var treatmentId = i + 1;
                // WorkParams and WorkParamsFile are always empty strings in the generated rows.
                var workParams = "";
                var workParamsFile = "";
                // A random id from 11 to 48, drawn separately for each row, so several treatments
                // can share a tooth id.
                var toothId = GenerateToothId();
                var flags = 0;
                var workTypeSN = GenerateWorkTypeSN();
                var materialSN = GenerateMaterial();

                sb2.Append("(");
                sb2.Append(id);
                sb2.Append(",");
                sb2.Append("'" + workParams + "'");
                sb2.Append(",");
                sb2.Append("'" + workParamsFile + "'");
                sb2.Append(",");
                sb2.Append(toothId);
                sb2.Append(",");
                sb2.Append(flags);
                sb2.Append(",");
                sb2.Append("'" + workTypeSN + "'");
                sb2.Append(",");
                sb2.Append("'" + materialSN + "'");
                sb2.Append(",");
                sb2.Append(treatmentId);
                sb2.Append(")");

                writtenValueCount++;
                var isLastElement = ((i + 1) == treatmentCount);

                if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                {
                    // 8 columns, in the same order as the values appended above.
                    var query = "INSERT INTO `toothwork`" +
                                "(`id`,`WorkParams`,`WorkParamsFile`,`toothId`,`flags`,`WorkTypeSN`,`MaterialSN`,`treatment_id`) " +
                                "VALUES " + sb2.ToString() + ";";

                    sb.Append(query);
                    sb.Append(Environment.NewLine);
                    sb2.Clear();
                }
                else
                {
                    sb2.Append(",");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one parameter row per treatment, with ids that equal the treatment ids.
        /// </summary>
        public static string GenerateTreatmentValuedParameters(int treatmentCount)
        {
            if (treatmentCount == 0)
                return "";

            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            var writtenValueCount = 0;

            for (var i = 0; i < treatmentCount; i++)
            {
                var id = i + 1;
                // Written as treatment_id, so each treatment gets exactly one ToothColor row.
                var treatmentId = i + 1;
                // The type and parameter name are fixed. Only the value varies, drawn from the 16
                // ToothColors entries.
                var paramType = "TEXTUAL";
                var paramSn = "ToothColor";
                var valueSN = GenerateToothColor();

                sb2.Append("(");
                sb2.Append(id);
                sb2.Append(",");
                sb2.Append("'" + paramType + "'");
                sb2.Append(",");
                sb2.Append("'" + paramSn + "'");
                sb2.Append(",");
                sb2.Append("'" + valueSN + "'");
                sb2.Append(",");
                sb2.Append(treatmentId);
                sb2.Append(")");

                writtenValueCount++;
                var isLastElement = ((i + 1) == treatmentCount);

                if ((writtenValueCount % MaxValuesPerLine == 0) | isLastElement)
                {
                    // 5 columns, matched by position to the tuple.
                    var query = "INSERT INTO `treatmentvaluedparameters`" +
                                "(`id`,`PARAM_TYPE`,`ParamSN`,`ValueSN`,`treatment_id`) " +
                                "VALUES " + sb2.ToString() + ";";

                    sb.Append(query);
                    sb.Append(Environment.NewLine);
                    sb2.Clear();
                }
                else
                {
                    sb2.Append(",");
                }
            }
            return sb.ToString();
        }

        #endregion Assets
    }
}
