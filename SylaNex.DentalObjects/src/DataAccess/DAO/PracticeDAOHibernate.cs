/*
 * Stores and looks up practices, each keyed within its laboratory by a composite of laboratory ID
 * and practice ID. When Save is given an ID, it checks that ID for duplicates. Otherwise it
 * allocates one, either as the largest used ID plus one, bounded by the configured customer ID
 * length, or as the first free gap in the sequence. Every method gets its session from
 * HibernateUtil and closes it in a finally block. The writing methods work inside a transaction
 * that is rolled back on failure, and the error is rethrown wrapped. Practice names are trimmed
 * both when stored and when searched, so lookups match on the trimmed text.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using NHibernate;
using NHibernate.Transform;
using DentalConfig;


namespace SylaNex.DataAccess.DAO
{
    internal class PracticeDAOHibernate : GenericHibernateDAO<Practice, PracticeIdentifier>, IPracticeDAO
    {
        /// <summary>
        /// Applies the practice's changes in one transaction; any failure is rolled back and
        /// rethrown as NHibernate DataException, and the session is closed on every path.
        /// </summary>
        public void Update(Practice item)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();
                session.Update(item);
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw new NHibernate.Exceptions.DataException("Error saving item", e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Saves the practice under the laboratory returned by LaboratoryDAO.GetItem(0).
        /// </summary>
        public override void Save(Practice item)
        {
            Save(DAOFactory.LaboratoryDAO.GetItem(0), item);
        }

        public void Save(Laboratory lab, Practice practice)
        {
            // Trimmed first so the stored name matches what FindByName searches for.
            practice.PracticeName = SanitizePracticeName(practice.PracticeName);

            bool detectGaps = Config.ApplicationSettings.ClientIdDetectGapInSequence;
            
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            practice.Laboratory = lab;

            try
            {
                transaction = session.BeginTransaction();
                // An ID of 0 means none was given, so one is allocated; any other ID is kept after
                // a duplicate check.
                if (practice.PracticeId == 0)
                {
                    // Takes an upgrade lock on the laboratory inside this transaction, so
                    // concurrent saves for the same laboratory wait and allocate IDs one after
                    // another instead of reading the same maximum.
                    session.Lock(lab, LockMode.Upgrade);

                    IQuery query = null;
                    int? nextPracticeId = null;

                    if (!detectGaps)
                    {
                        // Largest used ID plus one, leaving out int.MaxValue; with no practices
                        // MAX is null, the sum is null and the ?? below gives 1.
                        query = session.CreateQuery("SELECT MAX(p.Id.PracticeId) + 1 " +
                                                    "FROM Practice p WHERE p.Id.LaboratoryId=:lab AND " +
                                                    "p.Id.PracticeId NOT IN (:multiDiePracticeId )");
                        query.SetInt32("lab", lab.LaboratoryId);
                        query.SetInt32("multiDiePracticeId", int.MaxValue);
                        nextPracticeId = query.UniqueResult<int?>() ?? 1;

                        var customerIdOptions = Config.ApplicationSettings.CustomerIdOptions;

                        if (customerIdOptions != null)
                        {
                            // Smallest ID with MinLength digits, e.g. MinLength 3 gives 10^2 =
                            // 100, while MinLength 0 or 1 gives 10^0 = 1; Math.Min keeps the
                            // double within int range before the cast.
                            var minValidId =
                                (int)
                                    Math.Min(int.MaxValue,
                                             Math.Pow(10, Math.Max(0, customerIdOptions.MinLength - 1)));
                            // One past the largest ID with MaxLength digits, e.g. MaxLength 4
                            // gives 10000, so 9999 is the highest allowed ID and the limit named
                            // in the error.
                            var maxValidIdPlusOne =
                                (int) Math.Min(int.MaxValue, Math.Pow(10, customerIdOptions.MaxLength));

                            // With MaxLength 4 and a next ID of 10000, the configuration decides
                            // between searching for a free gap below and failing.
                            if (nextPracticeId >= maxValidIdPlusOne)
                            {
                                if (Config.ApplicationSettings.FallbackToClientIdDetectGapInSequenceMaxExceeded)
                                {
                                    detectGaps = true;
                                }
                                else
                                {
                                    throw new IdentifierConstraintException(
                                        Config.Translation.StringFormat("ErrorPracticeIdExceedsLengthConstraint",
                                                                        nextPracticeId,
                                                                        customerIdOptions.MaxLength, maxValidIdPlusOne - 1));
                                }
                            }
                            else if (nextPracticeId < minValidId)
                            {
                                // Raises a short ID to the minimum length, e.g. 42 becomes 100 for
                                // MinLength 3.
                                nextPracticeId = minValidId;
                            }
                        }
                    }

                    // Also reached when the incremented ID passed the maximum length; IDs found
                    // here are not checked against the length limits.
                    if (detectGaps)
                    {
                        //If the lowest used ID is greater than 1, then reuse ID, instead of incrementing
                        
                        query = session.CreateQuery(@"
                        SELECT  min(p1.Id.PracticeId) + 1
                        FROM Practice p1 
                        WHERE 
                            NOT EXISTS (
                                FROM Practice p2 
                                WHERE p2.Id.PracticeId = p1.Id.PracticeId + 1 and p1.Id.LaboratoryId = p2.Id.LaboratoryId
                            )
                            AND p1.Id.PracticeId>0 AND p1.Id.LaboratoryId = :lab and p1.Id.PracticeId not in (:multiDiePracticeId)");
                        // The query finds the smallest positive ID whose successor is unused and
                        // returns that successor, e.g. IDs 1, 2, 3, 5 give 4; it only looks above
                        // used IDs, so a gap below the lowest one is left to the next query.
                        query.SetInt32("lab", lab.LaboratoryId);
                        query.SetInt32("multiDiePracticeId", int.MaxValue);
                        nextPracticeId = query.UniqueResult<int?>() ?? 1;

                        // Lowest positive used ID; if it is above 1, ID 1 is free and taken, e.g.
                        // IDs 3 and 4 give 5 from the query above but end as 1 here. With no
                        // practices both queries return null and the ID is 1.
                        query = session.CreateQuery("SElECT min(p.Id.PracticeId) FROM Practice p WHERE p.Id.PracticeId > 0 and p.Id.LaboratoryId =:lab AND  p.Id.PracticeId not in (:multiDiePracticeId)");
                        query.SetInt32("lab", lab.LaboratoryId);
                        query.SetInt32("multiDiePracticeId", int.MaxValue);
                        var nextFoundId = query.UniqueResult();
                        int? nextAvailableId = null;
                        if (nextFoundId != null)
                        {
                            // Parsed through ToString so the numeric type of the aggregate does
                            // not matter.
                            nextAvailableId = int.Parse(nextFoundId.ToString());
                        }

                        if (nextAvailableId.HasValue && nextAvailableId.Value > 1)
                        {
                            nextPracticeId = 1;
                        }
                    }

                    if (nextPracticeId == null)
                    {
                        throw new InvalidOperationException("nextId_is_null");
                    }

                    practice.PracticeId = nextPracticeId.Value;
                }
                else
                {
                    // Counts rows with the same ID in the same laboratory; the HQL count comes
                    // back as a long.
                    IQuery query = session.CreateQuery("SELECT count(*) " +
                                                       "FROM Practice p WHERE p.Id.PracticeId=:id AND p.Id.LaboratoryId = :lab");
                    var id = practice.PracticeId;
                    query.SetInt32("id", id);
                    query.SetInt32("lab", lab.LaboratoryId);
                    if (int.Parse(((long) query.UniqueResult()).ToString()) > 0)
                        throw new NonUniqueIdentifierException(Config.Translation["ErrorPracticeNonUniqueId"]);
                }

                // Both branches meet here: the composite key is built from the final ID and the
                // laboratory passed in.
                practice.Id = new PracticeIdentifier
                {
                    PracticeId = practice.PracticeId,
                    LaboratoryId = lab.LaboratoryId
                };

                session.Save(practice);
                transaction.Commit();
            }
            catch (Exception e)
            {
                // Every failure, including the length and duplicate-ID exceptions thrown above, is
                // rolled back and reaches the caller as the inner exception of a
                // DataAccessException.
                transaction.Rollback();
                throw new DataAccessException(Config.Translation["ErrorAddingPractice"], e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Returns every practice of the laboratory whose name equals the trimmed name; arguments
        /// are checked before a session is opened, and an empty list means no match.
        /// </summary>
        public IList<Practice> FindByName(Laboratory lab, string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (lab == null) throw new ArgumentNullException("lab");

            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            IList<Practice> result = new List<Practice>();

            try
            {
                transaction = session.BeginTransaction();
                name = SanitizePracticeName(name);
                result = session.CreateQuery("From Practice p WHERE p.Laboratory.LaboratoryId=:labId AND p.PracticeName=:name")
                    .SetString("name", name)
                    .SetInt32("labId", lab.LaboratoryId)
                    .List<Practice>();
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();

                throw new DataAccessException(Config.Translation["ErrorFindByName"], e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

            return result;
        }

        /// <summary>
        /// Returns all practices of a laboratory with their AllowedImportedIds loaded, without a
        /// transaction; an unknown laboratory ID yields an empty list.
        /// </summary>
        public IList<Practice> GetPracticeList(int laboratoryId)
        {
            ISession session = HibernateUtil.Instance.GetSession();

            IList<Practice> practices = new List<Practice>();

            try
            {
                var lab = session.Get(typeof (Laboratory), laboratoryId) as Laboratory;

                if (lab != null)
                {
                    // The fetch join returns one row per allowed imported ID, so a practice with
                    // three such IDs appears three times until the rows are collapsed.
                    var queryPractices =
                        session.CreateQuery(
                            "From Practice p left join fetch p.AllowedImportedIds WHERE p.Id.LaboratoryId=:labId");

                    if (Config.ApplicationSettings.NHibernateFetchPracticeAllowedImportedIdsUsingHQL)
                    {
                        queryPractices.SetInt32("labId", laboratoryId);


                        //It is necessary to transform the result
                        queryPractices.SetResultTransformer(new DistinctRootEntityResultTransformer());
                        practices = queryPractices.List<Practice>();
                    }
                    else
                    {
                        //Convert the HQL query to SQL and map the rows with a custom transformer
                        var queryPracticesSql = HibernateUtil.GeneratedSqlQueryFromHqlQuery(queryPractices, session);
                        // The named labId parameter is not bound on the HQL query in this branch;
                        // in the SQL generated from it, that parameter is the first positional
                        // one, bound at index 0.
                        var sqlQuery = session.CreateSQLQuery(queryPracticesSql);
                        sqlQuery.SetInt32(0, laboratoryId);
                        // The transformer receives the already loaded laboratory to build Practice
                        // objects from the raw rows.
                        sqlQuery.SetResultTransformer(new PracticeResultTransformer(lab));
                        practices = sqlQuery.List<Practice>();
                    }
                }
            }
            catch (Exception e)
            {
                throw new DataAccessException(Config.Translation["ErrorGetPracticeList"], e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
            return practices;
        }

        /// <summary>
        /// Trims leading and trailing whitespace; null is returned unchanged.
        /// </summary>
        public static string SanitizePracticeName(string practiceName)
        {
            if (practiceName == null)
            {
                return practiceName;
            }
            
            practiceName = practiceName.Trim();
            return practiceName;
        }
    }
}
