/*
 * Static helpers over a code-first data context. The Create methods add entities to the matching
 * set and save at once. Lookup and duplicate checks read people, clocks and fingerprints. Link
 * helpers change a person's clock and fingerprint collections in memory, and those changes are
 * stored only when a later Update saves the context. Most methods take the context as a parameter,
 * but Update(object) uses the static FingerprintContext, so that field must be set first. Save
 * errors reach the caller unchanged, while the find methods and the fingerprint id helper turn
 * failures into null or a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;

namespace BRIRARIA.FingerDataAccess
{
    public static class DataAccess
    {
        /// <summary>
        /// Shared context used only by Update(object); if it is still null when that overload runs,
        /// SaveChanges throws a NullReferenceException.
        /// </summary>
        public static FingerPrintCodeFirstContext FingerprintContext;

        /// <summary>Saves the item's pending changes through the shared FingerprintContext.</summary>
        public static void Update(object item)
        {
            Update(FingerprintContext);
        }

        /// <summary>
        /// Saves every pending change tracked by the given context, not just one entity.
        /// </summary>
        public static void Update(FingerPrintCodeFirstContext fingerDbModel)
        {
            try
            {
                fingerDbModel.SaveChanges();
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace, so callers
                // see the context's own error.
                throw;
            }
        }

        public static void Create(ClockSetting clockSetting, FingerPrintCodeFirstContext fingerDbModel)
        {
            try
            {
                fingerDbModel.ClockSettings.Add(clockSetting);
                // Saving right after Add makes each Create call its own commit, so a failure
                // leaves earlier calls stored.
                fingerDbModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(Person person, FingerPrintCodeFirstContext fingerDbModel)
        {
            try
            {
                fingerDbModel.People.Add(person);
                fingerDbModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(FingerPrint fingerprint, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                fingerDBModel.FingerPrints.Add(fingerprint);
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(tblUserAccount useraccount, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                fingerDBModel.TblUserAccounts.Add(useraccount);
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(tblUserGroup usergroup, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                fingerDBModel.TblUserGroups.Add(usergroup);
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(FingerPrint fingerprint, String connectionString)
        {
        }

        public static FingerPrintCodeFirstContext CreateFingerprintModel(String providerConnString,
            String providerType)
        {
            return null;
        }

        public static void Delete(object item, FingerPrintCodeFirstContext fingerDBModel)
        {
        }

        /// <summary>
        /// Reads the whole ClockSettings set and filters it in memory. The result is a
        /// List&lt;ClockSetting&gt; returned as object, so callers must cast it.
        /// </summary>
        public static object GetActiveClocks(FingerPrintCodeFirstContext fingerDBModel)
        {
            List<ClockSetting> clocks = new List<ClockSetting>();
            foreach (ClockSetting clockSetting in fingerDBModel.ClockSettings)
            {
                if (clockSetting.IsActive == true)
                {
                    clocks.Add(clockSetting);
                }
            }
            return clocks;
        }

        /// <summary>
        /// Scans every stored person and returns at the first equal Perno, or false when the set is
        /// empty.
        /// </summary>
        public static bool IsDuplicatePersonWithPerno(Person person, FingerPrintCodeFirstContext fingerDBModel)
        {
            foreach (Person item in fingerDBModel.People)
            {
                if (person.Perno == item.Perno)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsDuplicatePersonWithCardNumber(Person person, FingerPrintCodeFirstContext fingerDBModel)
        {
            // AsEnumerable makes the comparison run in memory. Stored rows with a null card number
            // are skipped. Both sides are trimmed, so "123 " matches "123".
            return
                fingerDBModel.People.AsEnumerable().Any(
                    item => item.CardNumber != null && person.CardNumber.Trim() == item.CardNumber.Trim());
        }

        public static bool IsDuplicatePersonPernoWithAnotherPersonCardNumber(Person person, FingerPrintCodeFirstContext fingerDbModel)
        {
            // A numeric card number is required here. Convert.ToInt64 gives 0 for null and throws
            // on text such as "12A".
            Int64 helpCarNumber = Convert.ToInt64(person.CardNumber);
            // True when another person's Perno equals this card number. For example, card "0042"
            // becomes 42 and matches a different person whose Perno is 42.
            return
                fingerDbModel.People.AsEnumerable().Any(
                    item => helpCarNumber == item.Perno && person.Perno != item.Perno);
        }

        public static bool IsDuplicateSection(FingerPrintCodeFirstContext fingerModel, Section section)
        {
            return fingerModel.Section.Any(s => s.SectionId.Equals(section.SectionId));
        }

        public static void AssignClockToPerson(ClockSetting clock, Person person)
        {
            // The Contains check keeps a clock from being linked to the same person twice.
            if (!person.ClockSettings.Contains(clock))
            {
                person.ClockSettings.Add(clock);
            }
        }

        public static void RemoveAssignedClock(ClockSetting clock, Person person)
        {
            person.ClockSettings.Remove(clock);
        }

        public static Person FindPersonById(long id, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                // Include loads the person's fingerprints and clock settings in the same query.
                // Any exception gives null, just as when no Perno matches.
                return fingerDBModel.People.Include("FingerPrints").Include("ClockSettings").AsEnumerable()
                    .FirstOrDefault(person => person.Perno == id);
            }
            catch
            {
                return null;
            }
        }

        public static Person FindPersonByCardNumber(String CardNumber, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                // Card numbers are compared as numbers, so "007" matches "7". One stored card
                // number that is not numeric throws, and the catch then returns null for the whole
                // search.
                return fingerDBModel.People.Include("FingerPrints").Include("ClockSettings").AsEnumerable()
                    .FirstOrDefault(person => Convert.ToInt64(person.CardNumber) == Convert.ToInt64(CardNumber));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the largest fingerprint ID plus one, but never less than 2. For example, IDs {3,
        /// 7} give 8, and an empty set gives 1 + 1 = 2.
        /// </summary>
        public static int GetAvailableFingerprintId(FingerPrintCodeFirstContext fingerDBModel)
        {
            int id = 1;
            try
            {
                foreach (FingerPrint finger in fingerDBModel.FingerPrints)
                {
                    if (finger.ID > id)
                    {
                        id = finger.ID;
                    }
                }
            }
            catch
            {
                // With id set to 0, any read failure makes the method return 1.
                id = 0;
            }
            return id + 1;
        }

        public static void LoadClocks(Person person)
        {
        }

        public static void DeleteFingerprint(FingerPrint fingerprint, FingerPrintCodeFirstContext fingerDBModel)
        {
            Delete(fingerprint, fingerDBModel);
            // A fingerprint may have no owning person. Only a linked owner has the fingerprint
            // taken out of its in-memory collection.
            if (fingerprint.PersonRef != null)
            {
                fingerprint.PersonRef.FingerPrints.Remove(fingerprint);
            }
        }

        public static void AssignFingerprintToPerson(FingerPrint fingerprint, Person person)
        {
            person.FingerPrints.Add(fingerprint);
        }

        public static void Create(List<Person> persons, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                foreach (Person person in persons)
                {
                    fingerDBModel.People.Add(person);
                }
                // All people are added first and then saved in a single SaveChanges. An empty list
                // still calls SaveChanges.
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(List<FingerPrint> fingerprints, FingerPrintCodeFirstContext fingerDBModel)
        {
            try
            {
                foreach (FingerPrint finger in fingerprints)
                {
                    fingerDBModel.FingerPrints.Add(finger);
                }
                // As with people, the whole batch of fingerprints is saved in one SaveChanges
                // call.
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
