/*
 * Persists and queries Practice rows keyed by laboratory id and practice id, and maps raw SQL rows
 * back to practices. Save(Laboratory, Practice) trims the name, then, for a PracticeId of 0, locks
 * the laboratory row and allocates a number either as the highest id plus one, bounded by
 * configured length limits, or as the first gap in the sequence; any other id is rejected if it
 * already exists in that laboratory. FindByName applies the same trimming, so searches match
 * stored names. GetPracticeList loads practices with their AllowedImportedIds either through HQL
 * with a distinct-root transformer or through SQL generated from that HQL, which
 * PracticeResultTransformer turns into objects and merges per practice.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using NHibernate;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Transaction;
using NHibernate.Transform;
using NHibernate.Util;
using NHibernate.Criterion;
using NHibernate.Hql;
using NHibernate.Impl;
using NHibernate.Dialect;
using NHibernate.Cfg;

namespace SylaNex.DataAccess. DAO
{

    class PracticeDAOHibernate :
        GenericHibernateDAO<Practice, PracticeIdentifier>, IPracticeDAO
    {

        /// <summary>
        /// Only updates an existing row; no identifier is assigned or checked, and the name is not
        /// trimmed here.
        /// </summary>
        public void Update(Practice item)
        {
            HibernateUtil.Instance.Invoke(
                    (session) =>
                    {

                        ITransaction tx = null;
                        try
                        {
                            tx = session.BeginTransaction();

                            // update
                            session.Update(item);

                            tx.Commit();
                        }
                        catch (Exception he)
                        {
                            HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Update Practice");
                            throw new NHibernate.Exceptions.DataException("Error saving item", he);
                        }
                        finally
                        {
                            tx?.Dispose();
                        }
                    });
        }


        //* Saves a Practice
        override public void Save(Practice item)
        {
            // Attaches the practice to the laboratory with id 0, fetched through DAOFactory,
            // before running the full save.
            Save (DAOFactory.LaboratoryDAO.GetItem(0), item);


        }
        //* Saves a Practice
        public void Save(Laboratory lab, Practice practice)
        {
            // Trimmed before anything else, so the stored name matches what FindByName searches
            // for after it trims its own argument.
            practice.PracticeName = SanitizePracticeName(practice.PracticeName);

            // Read once into a local before the session work; the lambda captures it and may
            // switch it on when the length limit is exceeded, which sends the same call into the
            // gap search further down.
            bool enforceClientIdDetectGapInSequence = Config.ApplicationSettings.ClientIdDetectGapInSequence;
            HibernateUtil.Instance.Invoke(
                   (session) =>
                   {
                       ITransaction tx = null;
                       practice.Laboratory = lab;
                       try
                       {
                        
                           tx = session.BeginTransaction();

                           // insert or update
                           if (practice.PracticeId == 0)
                           {
                                // PracticeId 0 requests a new number. The upgrade lock on the
                                // laboratory row is held until the transaction ends, so another
                                // save that locks the same laboratory waits before reading the
                                // current ids.
                                session.Lock(lab, LockMode.Upgrade);

                                IQuery q = null;
                                int? nextId = null; ;

                                // detect client Id using MAX function
                                if (!enforceClientIdDetectGapInSequence)
                                {
                                    // Practice id int.MaxValue is left out of the numbering. With
                                    // ids 1, 2 and 9 this yields 10; with no practices it yields
                                    // null, which becomes 1.
                                    q = session.CreateQuery("SELECT MAX(p.Id.PracticeId) + 1 FROM Practice p WHERE p.Id.LaboratoryId=:lab AND p.Id.PracticeId NOT IN (:multiDiePracticeId )");
                                    q.SetInt32("lab", lab.LaboratoryId);
                                    q.SetInt32("multiDiePracticeId", int.MaxValue);

                                    nextId = q.UniqueResult<int?>() ?? 1;

                                    // constrained by max length number generator
                                    var customerIdAutoConfig = Config.ApplicationSettings.CustomerIdOptions;

                                    if (customerIdAutoConfig != null)
                                    {
                                        // With MinLength 3 and MaxLength 4 the range is 100 to
                                        // 10000 exclusive; a MinLength of 0 gives a minimum of 1,
                                        // and Math.Min caps large powers at int.MaxValue before
                                        // the cast to int.
                                        var minPracticeId = (int)Math.Min(int.MaxValue, Math.Pow(10, Math.Max(0, customerIdAutoConfig.MinLength - 1)));
                                        var maxPracticeId = (int)Math.Min(int.MaxValue, Math.Pow(10, customerIdAutoConfig.MaxLength));

                                        // When the next id has reached the exclusive maximum, the
                                        // configured fallback switches to gap search; otherwise
                                        // the error reports the id, MaxLength and the largest
                                        // allowed id, for example 9999.
                                        if(nextId >= maxPracticeId)
                                        {
                                            if(Config.ApplicationSettings.FallbackToClientIdDetectGapInSequenceMaxExceeded)
                                            {
                                                enforceClientIdDetectGapInSequence = true;
                                            }
                                            else
                                            {
                                                throw new IdentifierConstraintException(Config.Translation.StringFormat("ErrorPracticeIdExceedsLengthConstraint", nextId, customerIdAutoConfig.MaxLength, maxPracticeId - 1));
                                            }
                                        }
                                        else if(nextId < minPracticeId)
                                        {
                                            // Ids below the minimum length are raised to it, so
                                            // with a minimum of 100 a computed 42 becomes 100.
                                            nextId = minPracticeId;
                                        }
                                    }
                                }

                                // detect gap in sequence. First query looks for free spot between sequential identifiers (locks fast if only locking 2 identifiers).
                                // Second query looks for another sequential gap if first query fails (default value 1)
                                if(enforceClientIdDetectGapInSequence) {

                                    // Finds the smallest positive practice id whose successor is
                                    // missing in the same laboratory and adds one: with ids 1, 2,
                                    // 3 and 5, both 3 and 5 qualify and the result is 4.
                                    var gapExistCheck = session.CreateQuery(@"
                        SELECT  min(p1.Id.PracticeId) + 1
                        FROM Practice p1 
                        WHERE 
                            NOT EXISTS (
                                FROM Practice p2 
                                WHERE p2.Id.PracticeId = p1.Id.PracticeId + 1 and p1.Id.LaboratoryId = p2.Id.LaboratoryId
                            )
                            AND p1.Id.PracticeId>0 AND p1.Id.LaboratoryId = :lab and p1.Id.PracticeId not in (:multiDiePracticeId)");

                                    gapExistCheck.SetInt32("lab", lab.LaboratoryId);
                                    gapExistCheck.SetInt32("multiDiePracticeId", int.MaxValue);

                                    // Null here means the laboratory has no positive practice ids,
                                    // and numbering starts at 1.
                                    nextId = gapExistCheck.UniqueResult<int?>() ?? 1;
                                    var lowestIdQuery = session.CreateQuery("SElECT min(p.Id.PracticeId) FROM Practice p WHERE p.Id.PracticeId > 0 and p.Id.LaboratoryId =:lab AND  p.Id.PracticeId not in (:multiDiePracticeId)");

                                    lowestIdQuery.SetInt32("lab", lab.LaboratoryId);
                                    lowestIdQuery.SetInt32("multiDiePracticeId", int.MaxValue);

                                    object lowestIdObject = lowestIdQuery.UniqueResult();
                                    int? lowestIdValue = lowestIdObject != null ? (int?)int.Parse(lowestIdObject.ToString()) : null;

                                    // The gap query only looks above existing ids, so a free 1 is
                                    // caught here: with ids 3 and 4 the gap query gives 5, but the
                                    // lowest id is 3, so 1 is used.
                                    if (lowestIdValue.HasValue && lowestIdValue.Value > 1)
                                    {
                                        nextId = 1;
                                    }

                                }
                                if (!nextId.HasValue)
                                    throw new InvalidOperationException("nextId_is_null");
                         

                                practice.PracticeId = nextId.Value;

                           }
                           else
                           {
                               // check if id is unique
                               IQuery q = session.CreateQuery("SELECT count(*) FROM Practice p WHERE p.Id.PracticeId=:id AND p.Id.LaboratoryId = :lab");
                               // An explicit id is accepted only if it is not yet used in this
                               // laboratory; otherwise the throw is rolled back and wrapped below.
                               q.SetInt32("id", practice.PracticeId);
                               q.SetInt32("lab", lab.LaboratoryId);
                               
                               
                               if (int.Parse(q.UniqueResult().ToString()) > 0)
                                   throw new NonUniqueIdentifierException(Config.Translation["ErrorPracticeNonUniqueId"]);
                           }
                           // create new identifier
                           practice.Id = new PracticeIdentifier { PracticeId = practice.PracticeId, LaboratoryId = lab.LaboratoryId };
                           // The composite Id built just before this combines the chosen
                           // PracticeId with the laboratory's id and must be set before the
                           // insert.
                           session.Save(practice);

                           tx.Commit();
                       }
                       catch (Exception he)
                       {
                           // Every failure, including a length-limit or duplicate-id error, is
                           // rolled back and rethrown as a DataAccessException with a translated
                           // message.
                           HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Save Practice");
                           throw new DataAccessException(Config.Translation["ErrorAddingPractice"], he);

                       }
                       finally
                       {
                           tx?.Dispose();
                       }
                   });
        }

        /// <summary>
        /// Search for a practice by practice name and lab id
        /// </summary>
        /// <param name="lab">the lab</param>
        /// <param name="name">practice name</param>
        /// <returns>a list of found practices, empty if no practice was found</returns>
        public IList<Practice> FindByName(Laboratory lab, string name)
        {
            // Both arguments are checked before any session is used; the name is then trimmed like
            // in Save, so a search for a padded name still finds the stored one.
            ArgumentNullException.ThrowIfNull(name, "name");
            ArgumentNullException.ThrowIfNull(lab, "lab");
            return HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        IList<Practice> result = new List<Practice>();
                        try
                        {
                            name = PracticeDAOHibernate.SanitizePracticeName(name);
                            result = session.CreateQuery("From Practice p WHERE p.Laboratory.LaboratoryId=:labId AND p.PracticeName=:name").SetString("name", name).SetInt32("labId", lab.LaboratoryId).List<Practice>();

                        }
                        catch (Exception he)
                        {
                            throw new DataAccessException(Config.Translation["ErrorFindByName"], he);
                        }
                        return result;
                    });
        }
       
        /// <summary>
        /// Returns an empty list when no laboratory has the given id, without querying practices.
        /// </summary>
        public IList<Practice> GetPracticeList(int laboratoryId)
        {
            return HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        IList<Practice> practiceList = new List<Practice>();
                        try
                        {
                            var laboratory = (Laboratory)session.Get(typeof(Laboratory), laboratoryId);

                            if (laboratory != null)
                            {

                                // The left join fetch yields one row per allowed imported id, so
                                // both branches below have to collapse duplicate rows into one
                                // practice each.
                                var hqlQuery = session.CreateQuery("From Practice p left join fetch p.AllowedImportedIds WHERE p.Id.LaboratoryId=:labId");
                                if(Config.ApplicationSettings.NHibernateFetchPracticeAllowedImportedIdsUsingHQL)
                                {
                                    hqlQuery.SetInt32("labId", laboratoryId);
                                    // DistinctRootEntityResultTransformer removes repeated
                                    // Practice instances produced by the fetch join.
                                    hqlQuery.SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer());
                                    practiceList = hqlQuery.List<Practice>();
                                }
                                else
                                {
                                    // Converts the same HQL into SQL, which has a positional
                                    // placeholder, hence parameter index 0;
                                    // PracticeResultTransformer then builds the practices and
                                    // merges rows of the same practice.
                                    string sqlQueryText = HibernateUtil.GeneratedSqlQueryFromHqlQuery(hqlQuery, session);


                                    var sqlQuery = session.CreateSQLQuery(sqlQueryText);
                                    sqlQuery.SetInt32(0, laboratoryId);//0/1 index

                                    // set resulttransformer to map SQL output columns to Practice object:
                                    sqlQuery.SetResultTransformer(new PracticeResultTransformer(laboratory));
                                    practiceList = sqlQuery.List<Practice>();
                                     
                                }
                            }
                        }
                        catch (Exception he)
                        {
                            throw new DataAccessException(Config.Translation["ErrorGetPracticeList"], he);
                        }
                        return practiceList;
                    });
        }

        /// <summary>
        /// Is a public static method to shrink and sanitize the practice name field.
        /// Use in all methods regarding practice name to ensure value of practice
        /// name property is always the same for same input.
        /// </summary>
        /// <param name="practiceName">Input practice name string</param>
        /// <returns>a correct practice name string</returns>
        public static string SanitizePracticeName(string practiceName)
        {
            // Null passes through unchanged; any other name is trimmed, so "  Smile Dental "
            // becomes "Smile Dental".
            if(practiceName == null)
            {
                return practiceName;
            }
            // If (in the future) more validation of practice names is needed add it here
            return practiceName.Trim(); // trim whitespace
        }
    }

    /// <summary>
    /// Maps SQL result rows to Practice objects and merges rows belonging
    /// to the same practice into one distinct practice.
    /// </summary>
    public class PracticeResultTransformer : IResultTransformer
    {
        /// <summary>
        /// Invoked once for each SQL row; the shorter constructor passes the second entry of
        /// typeof(Practice).GetConstructors().
        /// </summary>
        readonly System.Reflection.ConstructorInfo constructor;
        readonly Laboratory lab;

        public PracticeResultTransformer(Laboratory lab) : this(lab, typeof(Practice).GetConstructors()[1]) { }
        public PracticeResultTransformer(Laboratory lab, ConstructorInfo constructor)
        {
          
            // Both arguments are required, because TransformTuple calls the constructor and
            // TransformList assigns the laboratory to each practice.
            if (lab == null) 
                throw new ArgumentNullException("lab"); 
            if (constructor == null)  
                throw new ArgumentNullException("constructor");
            
               
            this.lab = lab;
            this.constructor = constructor;
           
        }



        public object TransformTuple(object[] tuple, string[] aliases)
        {
            try
            {
                // ConstructorInfo.Invoke does not narrow long to int, so columns 0, 1, 10 and 11
                // are converted when the driver returns them as long; columns 10 and 11 may be
                // null and are then left as they are.
                if (tuple[0].GetType() == typeof(long))
                {
                    tuple[0] = (int)((long)tuple[0]);
                }
                if (tuple[1].GetType() == typeof(long))
                {
                    tuple[1] = (int)((long)tuple[1]);
                }
                if (tuple[10] != null && tuple[10].GetType() == typeof(long))
                {
                    tuple[10] = (int)((long)tuple[10]);
                }
                if (tuple[11] != null && tuple[11].GetType() == typeof(long))
                {
                    tuple[11] = (int)((long)tuple[11]);
                }

                return constructor.Invoke(tuple);
            }
            catch (Exception ex)
            {
                // Any failure building a practice is wrapped in a QueryException with a translated
                // message, reported, and then rethrown.
                QueryException query_ex = new QueryException(Config.Translation["ErrorPracticeQueryTransformation"], ex);
                DentalConfig.ErrorReporting.HandleException(query_ex);
                throw query_ex;
            }
        }

        public IList TransformList(IList collection)
        {
            // The list keeps the order in which practices first appear, and the dictionary finds
            // the earlier instance by PracticeId.
            var uniqueEntries = new List<Practice>();
            var uniqueEntriesTracker = new Dictionary<int, Practice>();

            foreach(Practice practice in collection)
            {
                Practice existing = null;
                // The first row of a practice is kept and gets the laboratory; later rows only add
                // their imported ids to it. Rows for practice 5 with ids a and b and practice 7
                // with id c give two practices, 5 holding a and b.
                if(!uniqueEntriesTracker.TryGetValue(practice.PracticeId, out existing))
                {
                    practice.Laboratory =  lab;

                    uniqueEntries.Add(practice);
                    uniqueEntriesTracker.Add(practice.PracticeId, practice);
                }
                else
                {
                    foreach (var cust in practice.AllowedImportedIds)
                    {
                        existing.AllowedImportedIds.Add(cust);
                    }
                    
                }
                
            }
        
            return uniqueEntries;
            
        }

        /// <summary>
        /// Two transformers are equal if their constructors are equal
        /// </summary>
        /// <param name="other">the instance to compare with</param>
        /// <returns>return if the two transformers are equal</returns>
        public bool Equals(PracticeResultTransformer other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The laboratory is not compared, so two transformers with the same constructor count
            // as equal even if they hold different laboratories.
            return Object.Equals(other.constructor, constructor);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PracticeResultTransformer);
        }
        public override int GetHashCode()
        {
            // Uses only the constructor, which keeps it consistent with Equals.
            return constructor.GetHashCode();
        }
    }
}
