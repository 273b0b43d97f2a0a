/*
 * Builds a synthetic test data set as one SQL script by combining random letters, digits, dates,
 * tooth ids and catalogue codes into batched INSERT statements, one generator per table. Generate
 * picks fixed counts and an output path, and GenerateDatabaseData joins the practice, patient,
 * technician and treatment sections into one file. GenerateTreatments loads a work-params file,
 * emits its data and info rows, then the treatments, and then one tooth work and one valued
 * parameter per treatment. Ids come from loop indexes, so rows written later refer to rows written
 * earlier. All generators draw from one static Random, so each run produces different values.
 */
using System;
using System.IO;
using System.Text;
using DataArchitect;
using NHibernate;
using NHibernate.SqlCommand;
using System.Data.Common;
using NHibernate.Cfg;
using log4net;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Cfg.Loquacious;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model;
namespace SylaNex.DentalObjects.Utils
{
    public class SylaNexDataGenerator
    {
        /// <summary>
        /// Shared by every generator in the class; it is created without a seed, so a run cannot be
        /// repeated with the same values.
        /// </summary>
        static readonly Random rnd = new Random();

        /// <summary>
        /// Upper bound on value tuples per INSERT statement: each table generator flushes its
        /// buffered tuples into a new statement whenever its running counter reaches a multiple of
        /// this, so 250 rows become statements of 100, 100 and 50 tuples.
        /// </summary>
        static readonly int MaxValuesPerLine = 100;

        /// <summary>
        /// Work type codes for the toothwork table; GenerateWorkTypeSN picks one uniformly per row.
        /// </summary>
        public static readonly string[] WorkTypeSNs = new string[]
        {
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
            "WaxupPontic",
        };

        /// <summary>
        /// Material codes; GenerateMaterial picks one uniformly for each tooth work row.
        /// </summary>
        public static readonly string[] MaterialSNs = new string[]
        {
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
        };

        /// <summary>
        /// Shade values written as the ToothColor textual parameter of each treatment.
        /// </summary>
        public static readonly string[] ToothColors = new string[]
        {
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
            "D4",
        };




        /// <summary>
        /// Writes the script into the current working directory. With the counts below, the single
        /// lab yields 200 practice rows (2 statements), 200 × 200 = 40,000 patient rows (400
        /// statements), 100 technicians (1 statement) and 100 treatments.
        /// </summary>
        public static void Generate()
        {
            var dataFileName = "SylaNex_V3_data.sql";
            var outputFilePath = Path.Combine(Directory.GetCurrentDirectory(), dataFileName);

            // The work-params file path comes from application settings; GenerateTreatments reads
            // that file and fails if it cannot be loaded.
            var workParamsDBFilePath = Config.ApplicationSettings.WorkParamsDB;
            GenerateDatabaseData(outputFilePath, workParamsDBFilePath, practicePerLab: 200, patientPerPractice: 200, technicianPerLab: 100, treatmentCount: 100);
        }

        /// <summary>
        /// Runs the generators in a fixed order and writes the joined text in one call, replacing
        /// any existing file at outputFilePath. The whole script is built in memory first, so
        /// nothing is written if any generator throws. The laboratory count is fixed at one, so
        /// every row uses lab id 0.
        /// </summary>
        public static void GenerateDatabaseData(string outputFilePath, string workParamsDbFilePath, int practicePerLab, int patientPerPractice, int technicianPerLab, int treatmentCount)
        {
            var sb = new StringBuilder();
            
            int laboratoryCount = 1;
            var workingPractices = GeneratePractices(laboratoryCount, practicePerLab);
            var patientsData = GeneratePatients(laboratoryCount, practicePerLab, patientPerPractice);
            var technicianData = GenerateTechnicians(laboratoryCount, technicianPerLab);

            // Simulate treatments
            var treatmentData = GenerateTreatments(workParamsDbFilePath, laboratoryCount, practicePerLab, patientPerPractice, technicianPerLab, treatmentCount);

            // Sections are joined by newlines in the order practices, patients, technicians,
            // treatments, so each treatment row comes after the practice, patient and technician
            // rows it refers to.
            sb.Append(workingPractices);
            sb.Append(Environment.NewLine);
            sb.Append(patientsData);
            sb.Append(Environment.NewLine);
            sb.Append(technicianData);
            sb.Append(Environment.NewLine);
            sb.Append(treatmentData);


            // The default counts produce tens of thousands of tuples, all held in one string
            // before this write.
            File.WriteAllText(outputFilePath, sb.ToString());
        }

        /// <summary>
        /// Returns random letters: the first is uppercase A–Z and the rest lowercase a–z, so the
        /// result never contains a quote that could end the SQL string literal it is placed in.
        /// When the bounds differ the length is rnd.Next(min, max) − 1, so GenerateString(5, 40)
        /// gives 4 to 38 letters. A minimum of 0 can give a length of −1, in which case the loop
        /// does not run and the result is empty.
        /// </summary>
        public static string GenerateString(int minLength, int maxLength)
        {
            int length;
            // Equal bounds use that exact length; going through Random.Next would also subtract
            // one.
            if (minLength == maxLength)
            {
                length = minLength;
            }
            else
            {
                length = rnd.Next(minLength, maxLength) - 1; // - 1 to make the length exclusive
            }

            StringBuilder rstr = new StringBuilder();

            for (int i = 0; i < length; i++)
            {
                if (i == 0)
                {
                    //uppercase letter
                    char upperCase = (char)rnd.Next(65, 91); // 65 is code for A, 90 + 1 is code for Z
                    rstr.Append(upperCase);
                }
                else
                {
                    // lowercase 
                    char lowerCase = (char)rnd.Next(97, 123); // 97 is code for a , 122 + 1 is code for z
                    rstr.Append(lowerCase);
                }
            }

            return rstr.ToString();
        }

        /// <summary>
        /// Returns random decimal digits as text, so leading zeros are kept. The length follows the
        /// same rule as GenerateString: GenerateNumberSequence(1, 3) gives 0 or 1 digits, and equal
        /// bounds give exactly that many.
        /// </summary>
        public static string GenerateNumberSequence(int minLength, int maxLength)
        {
            int length;
            if (minLength == maxLength)
            {
                length = minLength;
            }
            else
            {
                length = rnd.Next(minLength, maxLength) - 1;
            }
            StringBuilder rstr = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                char number = (char)rnd.Next(48, 58); // 48 is code for 0 , 57 + 1 is code for 9
                rstr.Append(number);
            }

            return rstr.ToString();
        }

        /// <summary>
        /// City names are 4 to 38 letters long.
        /// </summary>
        public static string GenerateCity()
        {
            return GenerateString(5, 40);
        }

        /// <summary>
        /// Equal bounds, so the result is always exactly eight digits.
        /// </summary>
        public static string GenerateZipCode()
        {
            return GenerateNumberSequence(8, 8);
        }


        /// <summary>
        /// A street name of 7 to 38 letters, then a space, then a house number of zero or one
        /// digit, so the result can end in a bare space.
        /// </summary>
        public static string GenerateStreet()
        {
            string streetname = GenerateString(8, 40);
            string houseNumber = GenerateNumberSequence(1, 3);
            return streetname + " " + houseNumber;
        }

        /// <summary>
        /// The user part is 3 to 13 letters and the domain label 3 to 7 letters, under a fixed
        /// top-level domain.
        /// </summary>
        public static string GenerateEmail()
        {
            string emailUsername = GenerateString(4, 15);
            string emailDomain = GenerateString(4, 9);
            return emailUsername + "@" + emailDomain + ".de"; 
        }

        /// <summary>
        /// Returns a date at midnight between minYear and two years before the current year,
        /// because the upper bound of Random.Next is exclusive; if the current year is Y, the
        /// default gives 1960 to Y − 2. minYear must not exceed Y − 1, or Random.Next throws.
        /// </summary>
        public static DateTime GenerateDate(int minYear = 1960)
        {
            int year = rnd.Next(minYear, DateTime.Now.Year - 1);
            int month = rnd.Next(1, 13);
            // Days stop at 26, so every month/day pair is valid and February needs no special
            // case.
            int day = rnd.Next(1, 27); // 28 dotw, but dont want to deal with 29 and 28th feb lol

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Builds a two-digit id with quadrant 1–4 as the tens digit and position 1–8 as the units
        /// digit; for example, quadrant 3 and position 7 give "3" + "7", which parses to 37. The
        /// results range from 11 to 48, and no id ends in 0 or 9.
        /// </summary>
        public static int GenerateToothId()
        {
            int quadrant = rnd.Next(1, 5);
            int teethId = rnd.Next(1, 9);
            return int.Parse(quadrant.ToString() + teethId.ToString());
        }

        /// <summary>
        /// The upper bound of Random.Next is exclusive, so passing Length lets every entry,
        /// including the last, be chosen.
        /// </summary>
        public static string GenerateWorkTypeSN()
        {
            return WorkTypeSNs[rnd.Next(0, WorkTypeSNs.Length)];
        }

        public static string GenerateMaterial()
        {
            return MaterialSNs[rnd.Next(0, MaterialSNs.Length)]; ;
        }

        public static string GenerateToothColor()
        {
            return ToothColors[rnd.Next(0, ToothColors.Length)];
        }

        /// <summary>
        /// Emits INSERT statements into the laboratories table of the named schema, one tuple per
        /// lab, with the same batching rule as the other generators.
        /// </summary>
        public static string GenerateLaboratories(string databaseName, int laboratoryCount)
        {
            StringBuilder finalSBuilder = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            int counter = 0;
            for (int id = 0; id < laboratoryCount; id++)
            {
                // Lab ids start at 0, matching the lab_id values that the practice, patient,
                // technician and treatment generators write.
                int labID = id; // starts at 0, go in steps of 1
                string labName = GenerateString(3, 10);
                string labLanguage = "de";
                string labCountry = "DE";
                string labCity = GenerateCity();
                string labZip = GenerateZipCode();
                string labStreet = GenerateStreet();
                string labEmail = GenerateEmail();
                sb.Append("(");
                sb.Append(labID); sb.Append(",");
                sb.Append("'" + labName + "'"); sb.Append(",");
                sb.Append("'" + labLanguage + "'"); sb.Append(",");
                sb.Append("'" + labCountry + "'"); sb.Append(",");
                sb.Append("'" + labCity + "'"); sb.Append(",");
                sb.Append("'" + labZip + "'"); sb.Append(",");
                sb.Append("'" + labStreet + "'");
                sb.Append(")");



                // counter counts tuples from the start of the method and is never reset; because
                // flushes happen at its multiples of MaxValuesPerLine, each statement still holds
                // at most that many tuples.
                counter++;
                bool last = id + 1 == laboratoryCount;
                // A statement is flushed on every full batch and on the final tuple, so a trailing
                // partial batch is not lost. For 3 labs, counter 3 is not a multiple of 100, but
                // last is true, so one statement with 3 tuples is emitted.
                if ((counter % MaxValuesPerLine == 0) | last)
                {
                    // added too many values, create a new insert command
                    string insert = $"INSERT INTO `{databaseName}`.`laboratories`(`id`,`name`,`language`,`country`,`city`,`zip`,`street`) VALUES " +
                                sb.ToString() + ";";
                    finalSBuilder.Append(insert);
                    finalSBuilder.Append(Environment.NewLine);
                    // Clearing the buffer makes the next tuple start a fresh VALUES list.
                    sb.Clear();
                }
                else
                {
                    // A comma follows only tuples that do not end a statement, so no statement
                    // ends its VALUES list with a comma.
                    sb.Append(",");
                }
            }

            return finalSBuilder.ToString();
        }
        /// <summary>
        /// In the old structure, practices (clients) are per lab
        /// So in our generation we need to have data points for each lab
        /// </summary>
        public static string GeneratePractices(int laboratoryCount, int practicePerLab)
        {
            // Zero practices returns an empty string rather than an INSERT with an empty VALUES
            // list; a laboratoryCount of 0 also yields an empty string, because the loops never
            // run.
            if (practicePerLab == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            int counter = 0;
            for (int lab = 0; lab < laboratoryCount; lab++)
            {
                for (int practiceId = 0; practiceId < practicePerLab; practiceId++)
                {
                    int labId = lab;
                    // practice_id is 1-based within each lab, and GeneratePatients and
                    // GenerateTreatments compute practice ids the same way to refer to these rows.
                    int practicePrId = practiceId + 1;
                    string practiceName = GenerateString(3, 10);
                    string practiceLanguage = "de";
                    string practiceCountry = "DE";
                    string practiceCity = GenerateCity();
                    string practiceZip = GenerateZipCode();
                    string practiceStreet = GenerateStreet();
                    string practiceEmail= GenerateEmail();                   


                    sbLoop.Append("(");
                    sbLoop.Append(labId); sbLoop.Append(",");
                    sbLoop.Append(practicePrId); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceName + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceLanguage + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceCountry + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceCity + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceZip + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceStreet + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + practiceEmail + "'"); sbLoop.Append(",");
                    // The flags column is 0 for every practice.
                    sbLoop.Append("0");
                    sbLoop.Append(")");

                    counter++;
                    // last needs both indexes at their end, so only the final practice of the
                    // final lab flushes a partial batch; a batch can therefore span two labs.
                    bool last = lab + 1 == laboratoryCount && practiceId + 1 == practicePerLab;
                    if ((counter % MaxValuesPerLine == 0) | last)
                    {
                        // added too many values, create a new insert command
                        string insert = $"INSERT INTO `clients`(`lab_id`,`practice_id`,`name`,`language`,`country`,`city`,`zip`,`street`,`email`,`flags`) VALUES " +
                                    sbLoop.ToString() + ";";
                        sb.Append(insert);
                        sb.Append(Environment.NewLine);
                        sbLoop.Clear();
                    }
                    else
                    {
                        sbLoop.Append(",");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one patient row per practice per lab, with patient_id 1-based within each
        /// practice, so each (lab, practice, patient) triple appears once. With the default counts
        /// this gives 40,000 tuples in 400 statements.
        /// </summary>
        public static string GeneratePatients(int laboratoryCount, int practicePerLab, int patientPerPractice)
        {
            if (patientPerPractice == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            int counter = 0;
            for (int lab = 0; lab < laboratoryCount; lab++)
            {
                for (int practiceId = 0; practiceId < practicePerLab; practiceId++)
                {
                    // The innermost loop runs patientPerPractice times for each practice, so the
                    // total row count is the product of the three counts.
                    for (int patientId = 0; patientId < patientPerPractice; patientId++)
                    {
                        int labId = lab;
                        int practicePrId = practiceId + 1;
                        int patientPId = patientId + 1;
                        string patientFName = GenerateString(3, 10);
                        string patientLName = GenerateString(3, 12);
                        // GenerateDate builds dates at midnight, so the time part is always
                        // 00:00:00.
                        DateTime dob = GenerateDate();


                        sbLoop.Append("(");
                        sbLoop.Append(labId); sbLoop.Append(",");
                        sbLoop.Append(practicePrId); sbLoop.Append(",");
                        sbLoop.Append(patientPId); sbLoop.Append(",");
                        sbLoop.Append("'" + patientFName + "'"); sbLoop.Append(",");
                        sbLoop.Append("'" + patientLName + "'"); sbLoop.Append(",");
                        sbLoop.Append("'" + dob.ToString("yyyy-MM-dd HH:mm:ss") + "'"); 
                        sbLoop.Append(")");

                        counter++;
                        // All three indexes must be at their end for the final partial batch to
                        // flush.
                        bool last = lab + 1 == laboratoryCount && practiceId + 1 == practicePerLab && patientId + 1 == patientPerPractice;
                        if ((counter % MaxValuesPerLine == 0) | last)
                        {
                            // added too many values, create a new insert command
                            // not best approach for performance, but does guarantee correct sql ordering
                            string insert = $"INSERT INTO `patients`(`lab_id`,`practice_id`,`patient_id`,`fname`,`lname`,`dateOfBirth`) VALUES " +
                                        sbLoop.ToString() + ";";
                            sb.Append(insert);
                            sb.Append(Environment.NewLine);
                            sbLoop.Clear();
                        }
                        else
                        {
                            sbLoop.Append(",");
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes technicians per lab, each with a 1-based tech_id and first and last names only;
        /// GenerateTreatments draws technician ids from this range.
        /// </summary>
        public static string GenerateTechnicians(int laboratoryCount, int technicianPerLab)
        {
            if (technicianPerLab == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            int counter = 0;
            for (int lab = 0; lab < laboratoryCount; lab++)
            {
                for (int technicianId = 0; technicianId < technicianPerLab; technicianId++)
                {
                    int labId = lab;
                    int techTechId = technicianId + 1;
                    string technicianFName = GenerateString(3, 10);
                    string technicianLName = GenerateString(3, 12);                 

                    sbLoop.Append("(");
                    sbLoop.Append(labId); sbLoop.Append(",");
                    sbLoop.Append(techTechId); sbLoop.Append(",");
                    sbLoop.Append("'" + technicianFName + "'"); sbLoop.Append(",");
                    sbLoop.Append("'" + technicianLName + "'");                   
                    sbLoop.Append(")");

                    counter++;
                    // Both indexes must be at their end, as in GeneratePractices.
                    bool last = lab + 1 == laboratoryCount && technicianId + 1 == technicianPerLab;
                    if ((counter % MaxValuesPerLine == 0) | last)
                    {
                        // added too many values, create a new insert command
                        // not best approach for performance, but does guarantee correct sql ordering
                        string insert = $"INSERT INTO `technicians`(`lab_id`,`tech_id`,`fname`,`lname`) VALUES " +
                                    sbLoop.ToString() + ";";
                        sb.Append(insert);
                        sb.Append(Environment.NewLine);
                        sbLoop.Clear();
                    }
                    else
                    {
                        sbLoop.Append(",");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Emits the work-params data and info rows first, then the treatment rows, then one tooth
        /// work and one valued parameter per treatment. Each treatment gets a random lab, practice,
        /// patient and technician within the given counts. It is tied to the info row and the child
        /// rows that share its id. Zero treatments returns an empty string before the file is read.
        /// </summary>
        public static string GenerateTreatments(string workParamsDbFilePath, int laboratoryCount, int practicePerLab, int patientPerPractice, int technicianPerLab, int treatmentCount)
        {
            if (treatmentCount == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            int counter = 0;

            // workparams is special, we generate a workparamsdata
            // Then we generate the workparaminfo
            var workParams = (WorkParamsInfoLocal)WorkParamsInfoHelper.FromFile(workParamsDbFilePath, true, true);
            // The work-params content is written once; every info row below carries its hash.
            var workParamsSql = GenerateWorkParamsData(workParams.WorkParamsData);
            sb.Append(workParamsSql);
            sb.Append(Environment.NewLine);

            // Info ids 1..treatmentCount are created before the treatment rows that refer to them.
            var workParamsInfoSql = GenerateWorkParamsInfo(workParams, treatmentCount);
            sb.Append(workParamsInfoSql);
            sb.Append(Environment.NewLine);

            for (int treatmentIndexId = 0; treatmentIndexId < treatmentCount; treatmentIndexId++)
            {
                int treatmentId = treatmentIndexId + 1;                
                // The upper bound is exclusive, so with one lab this is always 0.
                int rLaboratoryId = rnd.Next(0, laboratoryCount);
                // Random.Next(1, n) yields 1 to n − 1, and Next(1, 1) yields 1. Each of these
                // counts must be at least 1, because Next(1, 0) throws.
                int rPracticeId = rnd.Next(1, practicePerLab);
                int rPatientId = rnd.Next(1, patientPerPractice);
                int rTechnicianId = rnd.Next(1, technicianPerLab);

                string tDate = GenerateDate(2000).ToString("yyyy-MM-dd HH:mm:ss");
                // An info row with this id exists because GenerateWorkParamsInfo writes ids
                // 1..treatmentCount.
                int workParamInfoId = treatmentId; // they must be coupled
                // Notes range from empty up to 2,998 letters, following GenerateString's length
                // rule.
                string tNotes = GenerateString(0, 3000);               

                int moonlighting = 0;
                // Every treatment carries only the NeededForWork flag, stored as its numeric
                // value.
                long flags = (long)TreatmentProperties.NeededForWork;
                string lockedBy = "";
                string importedFromPath = "";
                string projectGUID = Guid.NewGuid().ToString();
                // The hash of the loaded work-params file, the same for all treatments.
                string workParamsSha = workParams.HashSHA1;
                string workParamsSignature = ""; 
                string importedOrderId = "";
                string importDebugInformation = "";
                string dsStatus = "";
                // Has the same value as workParamInfoId. By column order, workParamInfoId goes to
                // t_schaleId and this value goes to the workParamInfoId column.
                int workParamInfoRef = treatmentIndexId + 1;
                string midcStatus = "";
           


                // NOTE: IN normal database these values are 1:1 mapping.
                // e.g. treatment_id is the same as workParamInfoId
                // which do not necessarily have to be unique
                // Not sure if we are required to copy that constraint too. 
                sbLoop.Append("(");
                // The 23 appended values must stay in the same order as the 23 columns named in
                // the INSERT below.
                sbLoop.Append(treatmentId); sbLoop.Append(",");               
                sbLoop.Append(rLaboratoryId); sbLoop.Append(",");
                sbLoop.Append(rPracticeId); sbLoop.Append(",");
                // One lab id fills the practice, patient and technician lab columns, and one
                // practice id fills both practice columns, so a treatment's patient belongs to its
                // practice within the same lab.
                sbLoop.Append(rLaboratoryId); sbLoop.Append(",");
                sbLoop.Append(rPracticeId); sbLoop.Append(",");
                sbLoop.Append(rPatientId); sbLoop.Append(",");
                sbLoop.Append(rLaboratoryId); sbLoop.Append(",");
                sbLoop.Append(rTechnicianId); sbLoop.Append(",");
                sbLoop.Append("'" + tDate + "'"); sbLoop.Append(",");
                sbLoop.Append(workParamInfoId); sbLoop.Append(",");
                sbLoop.Append("'" + tNotes + "'"); sbLoop.Append(",");
                sbLoop.Append(moonlighting); sbLoop.Append(",");
                sbLoop.Append(flags); sbLoop.Append(",");
                sbLoop.Append("'" + lockedBy + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + importedFromPath + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + projectGUID + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + workParamsSha + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + workParamsSignature + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + importedOrderId + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + importDebugInformation + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + dsStatus + "'"); sbLoop.Append(",");
                sbLoop.Append(workParamInfoRef); sbLoop.Append(",");
                sbLoop.Append("'" + midcStatus + "'");
                sbLoop.Append(")");

                counter++;
                bool last = treatmentIndexId + 1 == treatmentCount;
                // The same batching rule as the other generators: at most MaxValuesPerLine tuples
                // per statement, and the final partial batch is always flushed.
                if ((counter % MaxValuesPerLine == 0) | last)
                {
                    // added too many values, create a new insert command
                    // not best approach for performance, but does guarantee correct sql ordering
                    string insert = $"INSERT INTO `treatment`(`treatment_id`,`practice_lab_id`,`practice_pr_id`,`patient_lab_id`,`patient_practice_id`,`patient_patient_id`,`tech_lab_id`,`tech_tech_id`,`t_date`,`t_schaleId`,`t_Notes`,`moonlighting`,`flags`,`lockedby`,`imported_from_path`,`projectGUID`,`workParamsSHA`,`workParamsSignature`,`importedOrderId`,`importDebugInformation`,`ds_status`,`workParamInfoId`,`midc_status`) VALUES " +
                                sbLoop.ToString() + ";";
                    sb.Append(insert);
                    sb.Append(Environment.NewLine);
                    sbLoop.Clear();
                }
                else
                {
                    sbLoop.Append(",");
                }
            }

            // Tooth work and valued parameters come after the treatments because each of their
            // rows carries a treatment_id from 1 to treatmentCount.
            var toothWorkSql = GenerateToothWork(treatmentCount);
            sb.Append(toothWorkSql);
            sb.Append(Environment.NewLine);

            var treatmentValuedParametersSql = GenerateTreatmentValuedParameters(treatmentCount);
            sb.Append(treatmentValuedParametersSql);
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }

        /// <summary>
        /// Emits workparamsinfo rows for ids 1..treatmentCount that all point at the shared data
        /// hash, then workparamsinfolocal rows with the same ids that hold the source file name.
        /// Both tables use the class's batching rule.
        /// </summary>
        public static string GenerateWorkParamsInfo(WorkParamsInfoLocal wp, int treatmentCount)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();

            int counter = 0;
            for (int workParamInfoIndexId = 0; workParamInfoIndexId < treatmentCount; workParamInfoIndexId++)
            {
                int workParamInfoId = workParamInfoIndexId + 1; // 0 is error value, must start at 1
                // Every info row points at the single workparamsdata row written by
                // GenerateWorkParamsData.
                string workParamDataHash = wp.WorkParamsData.Hash;
                // A fixed timestamp literal is used for every row.
                string lastModificationDate = "2020-07-30 10:00:55";

                sbLoop.Append("(");
                sbLoop.Append(workParamInfoId); sbLoop.Append(",");
                sbLoop.Append("'" + workParamDataHash + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + lastModificationDate + "'");
                sbLoop.Append(")");


                counter++;
                bool last = workParamInfoIndexId + 1 == treatmentCount;
                if ((counter % MaxValuesPerLine == 0) | last)
                {
                    // added too many values, create a new insert command
                    // not best approach for performance, but does guarantee correct sql ordering
                    string insert = $"INSERT INTO `workparamsinfo`(`id`,`workParamsDataHash`,`lastModificationDate`) VALUES " +
                                sbLoop.ToString() + ";";
                    sb.Append(insert);
                    sb.Append(Environment.NewLine);
                    sbLoop.Clear();
                }
                else
                {
                    sbLoop.Append(",");
                }
            }

            // Resetting counter restarts batching for the second table. sbLoop is already empty,
            // because the first loop's final tuple flushed and cleared it.
            counter = 0;
            sb.Append(Environment.NewLine);
            

            for (int workParamInfoIndexId = 0; workParamInfoIndexId < treatmentCount; workParamInfoIndexId++)
            {
                int workParamInfoId = workParamInfoIndexId + 1; // 0 is error value, must start at 1
                // Backslashes are doubled and single quotes are backslash-escaped so the path
                // survives inside a quoted SQL literal. Backslashes must be replaced first;
                // otherwise the backslash added before each quote would be doubled again.
                string fileName = wp.FullFileName.Replace("\\", "\\\\").Replace("'", "\\'");

                sbLoop.Append("(");
                sbLoop.Append(workParamInfoId); sbLoop.Append(",");
                sbLoop.Append("'" + fileName + "'");
                sbLoop.Append(")");


                counter++;
                bool last = workParamInfoIndexId + 1 == treatmentCount;
                if ((counter % MaxValuesPerLine == 0) | last)
                {
                    // added too many values, create a new insert command
                    // not best approach for performance, but does guarantee correct sql ordering
                    string insert = $"INSERT INTO `workparamsinfolocal`(`id`,`fileName`) VALUES " +
                                sbLoop.ToString() + ";";
                    sb.Append(insert);
                    sb.Append(Environment.NewLine);
                    sbLoop.Clear();
                }
                else
                {
                    sbLoop.Append(",");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits one INSERT holding the raw work-params content as a hex binary literal keyed by
        /// its hash.
        /// </summary>
        public static string GenerateWorkParamsData(WorkParamsData data)
        {
            StringBuilder sbLoop = new StringBuilder();
            // BitConverter produces dash-separated pairs such as "0A-FF"; removing the dashes
            // leaves "0AFF", the digit form the x'...' literal expects.
            string str = BitConverter.ToString(data.ContentRaw).Replace("-", "");
            sbLoop.Append("(");
            sbLoop.Append("'" + data.Hash + "'"); sbLoop.Append(",");
            sbLoop.Append("x'" + str + "'");
            sbLoop.Append(")");

            return $"INSERT INTO `workparamsdata`(`hash`,`content`) VALUES " +
                         sbLoop.ToString() + ";";
        }

        /// <summary>
        /// Writes one tooth work row per treatment; id and treatment_id are both index + 1, so
        /// treatment n gets tooth work n. WorkParams and WorkParamsFile are empty strings and flags
        /// is 0, while the tooth, work type and material are random.
        /// </summary>
        public static string GenerateToothWork(int treatmentCount)
        {
            if (treatmentCount == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            int counter = 0;
            for (int toothWorkIndexId = 0; toothWorkIndexId < treatmentCount; toothWorkIndexId++)
            {
                int toothWorkId = toothWorkIndexId + 1;
                int treatmentId = toothWorkIndexId + 1;
                string WorkParams = "";
                string WorkParamsFile = "";
                // A two-digit quadrant/position number from GenerateToothId, for example 37.
                int toothId = GenerateToothId();
                int flags = 0;
                string WorkTypeSN = GenerateWorkTypeSN();
                string MaterialSN = GenerateMaterial();


                sbLoop.Append("(");
                sbLoop.Append(toothWorkId); sbLoop.Append(",");
                sbLoop.Append("'" + WorkParams + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + WorkParamsFile + "'"); sbLoop.Append(",");
                sbLoop.Append(toothId); sbLoop.Append(",");
                sbLoop.Append(flags); sbLoop.Append(",");
                sbLoop.Append("'" + WorkTypeSN + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + MaterialSN + "'"); sbLoop.Append(",");
                sbLoop.Append(treatmentId);
                sbLoop.Append(")");

                counter++;
                bool last = toothWorkIndexId + 1 == treatmentCount;
                if ((counter % MaxValuesPerLine == 0) | last)
                {
                    // added too many values, create a new insert command
                    // not best approach for performance, but does guarantee correct sql ordering
                    string insert = $"INSERT INTO `toothwork`(`id`,`WorkParams`,`WorkParamsFile`,`toothId`,`flags`,`WorkTypeSN`,`MaterialSN`,`treatment_id`) VALUES " +
                                sbLoop.ToString() + ";";
                    sb.Append(insert);
                    sb.Append(Environment.NewLine);
                    sbLoop.Clear();
                }
                else
                {
                    sbLoop.Append(",");
                }
            }
            

            return sb.ToString();
        }

        /// <summary>
        /// Writes one ToothColor parameter per treatment, with id and treatment_id both index + 1
        /// and a random shade from ToothColors.
        /// </summary>
        public static string GenerateTreatmentValuedParameters(int treatmentCount)
        {
            if (treatmentCount == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            int counter = 0;
            for (int treatmentIndexId = 0; treatmentIndexId < treatmentCount; treatmentIndexId++)
            {              
                int valuedParamId = treatmentIndexId + 1;
                int treatmentId = treatmentIndexId + 1;
                // Every row has the same parameter type and name; only the shade value varies.
                string paramType = "TEXTUAL";
                string paramSN = "ToothColor";
                string valueSN = GenerateToothColor();

                sbLoop.Append("(");
                sbLoop.Append(valuedParamId); sbLoop.Append(",");
                sbLoop.Append("'" + paramType + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + paramSN + "'"); sbLoop.Append(",");
                sbLoop.Append("'" + valueSN + "'"); sbLoop.Append(",");
                sbLoop.Append(treatmentId);
                sbLoop.Append(")");

                counter++;
                bool last = treatmentIndexId + 1 == treatmentCount;
                if ((counter % MaxValuesPerLine == 0) | last)
                {
                    // added too many values, create a new insert command
                    // not best approach for performance, but does guarantee correct sql ordering
                    string insert = $"INSERT INTO `treatmentvaluedparameters`(`id`,`PARAM_TYPE`,`ParamSN`,`ValueSN`,`treatment_id`) VALUES " +
                                sbLoop.ToString() + ";";
                    sb.Append(insert);
                    sb.Append(Environment.NewLine);
                    sbLoop.Clear();
                }
                else
                {
                    sbLoop.Append(",");
                }
            }


            return sb.ToString();
        }
    }
}
