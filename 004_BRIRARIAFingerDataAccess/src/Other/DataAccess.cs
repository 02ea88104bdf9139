/*
 * Static helpers over the Entity Framework context FingFaceContext. The Create overloads add a
 * clock, person, fingerprint or user and save at once, and Update saves pending edits. The other
 * methods look up or check persons, clocks, sections and fingerprints. Many methods take the
 * context as a parameter, but Update(object) uses the static FingerprintContext, which must be
 * assigned first. Several lookups read a whole table into memory with foreach or AsEnumerable and
 * match there, so their cost grows with table size. Save failures reach the caller, while the Find
 * methods and GetAvailableFingerprintId turn exceptions into null or a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
namespace BRIRARIA.FingerDataAccess.Other
{
    using BRIRARIA.FingerDataAccess.Models;

    public static class DataAccess
    {
        /// <summary>
        /// Static, so one context is shared by every caller in the process; it is null until a
        /// caller assigns it.
        /// </summary>
        public static FingFaceContext FingerprintContext;

        /// <summary>Saves the item's pending changes through the shared FingerprintContext.</summary>
        public static void Update(object item)
        {
            Update(FingerprintContext);
        }

        /// <summary>
        /// A failure from SaveChanges is raised to the caller, as in Create.
        /// </summary>
        public static void Update(FingFaceContext fingerDbModel)
        {
            try
            {
                // SaveChanges writes every pending change tracked by this context, not only one
                // entity; the bare throw below rethrows and keeps the original stack trace.
                fingerDbModel.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Create(Models.ClockDevice clockSetting, FingFaceContext fingerDbModel)
        {
            try
            {
                    // Add only marks the clock as new; SaveChanges on the next line writes it,
                    // together with any other pending edits in the same context.
                    fingerDbModel.ClockDevices.Add(clockSetting);
                    fingerDbModel.SaveChanges();
            }
            catch (Exception)
            {
                throw ;
            }
        }

        public static void Create(Models.Person person, FingFaceContext fingerDbModel)
        {
            try
            {
                    fingerDbModel.Persons.Add(person);
                    fingerDbModel.SaveChanges();
            }
            catch (Exception)
            {
                throw ;
            }
        }

        public static void Create(FingerPrint fingerprint, FingFaceContext fingerDBModel)
        {
            try
            {
                fingerDBModel.FingerPrints.Add(fingerprint);
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw ;
            }
        }

        public static void Create(User useraccount, FingFaceContext fingerDBModel)
        {
            try
            {
                fingerDBModel.Users.Add(useraccount);
                fingerDBModel.SaveChanges();
            }
            catch (Exception)
            {
                throw ;
            }
        }

        public static void Create(FingerPrint fingerprint, string connectionString)
        {
        }

        public static FingFaceContext CreateFingerprintModel(string providerConnString, string providerType)
        {
            return null;
        }

        public static void Delete(object item, FingFaceContext fingerDBModel)
        {
        }

        /// <summary>
        /// Enumerating the ClockDevices set loads every clock, and the IsActive test runs in
        /// memory; the List is returned typed as object, so callers must cast it.
        /// </summary>
        public static object GetActiveClocks(FingFaceContext fingerDBModel)
        {
            List<ClockDevice> clocks = new List<ClockDevice>();
            foreach (ClockDevice item in fingerDBModel.ClockDevices)
            {
                if (item.IsActive == true)
                    clocks.Add(item);
            }

            return clocks;
        }

        public static bool IsDuplicatePersonWithPerno(Models.Person person, FingFaceContext fingerDBModel)
        {
            // Stops at the first stored person with the same Perno; an empty table gives false.
            foreach (Person item in fingerDBModel.Persons)
            {
                if (person.Perno == item.Perno)
                    return true;
            }

            return false;
        }

        public static bool IsDuplicatePersonWithCardNumber(Models.Person person , FingFaceContext fingerDBModel)
        {
            // Both sides are trimmed, so " 123" matches "123"; stored persons whose CardNumber is
            // null are skipped.
            return fingerDBModel.Persons.AsEnumerable().Any(item => item.CardNumber != null && person.CardNumber.Trim() == item.CardNumber.Trim());
        }

        public static bool IsDuplicatePersonPernoWithAnotherPersonCardNumber(Models.Person person, FingFaceContext fingerDbModel)
        {
            // Convert.ToInt64 gives 0 for a null string and throws FormatException for non-numeric
            // text. For example "0042" becomes 42 and matches a stored Perno of 42, while
            // ReferenceEquals excludes the very same instance.
            var helpCarNumber = Convert.ToInt64(person.CardNumber);
            return fingerDbModel.Persons.AsEnumerable().Any(item => helpCarNumber == item.Perno && !object.ReferenceEquals(person, item));
        }

        public static bool IsDuplicateSection(FingFaceContext fingerModel, Section section)
        {
            // Matches on Id only, through the Sections set, so the check runs against stored rows.
            return fingerModel.Sections.Any(s => s.Id.Equals(section.Id));
        }

        public static void AssignClockToPerson(ClockDevice clock, Person person)
        {
            // Changes only the in-memory collection; nothing is stored until the context is saved,
            // for example through Update.
            if (!person.ClockDevices.Contains(clock))
                person.ClockDevices.Add(clock);
        }

        public static void RemoveAssignedClock(ClockDevice clock, Person person)
        {
            person.ClockDevices.Remove(clock);
        }

        public static Person FindPersonById(long id, FingFaceContext fingerDBModel)
        {
            Person result;
            try
            {
                    // Loads all persons with related data and matches in memory; any exception
                    // yields null instead of propagating.
                    result = fingerDBModel.Persons.Include("FingerPrints").Include("ClockDevices").AsEnumerable()
                        .FirstOrDefault(person => person.Perno == id);
            }
            catch (Exception)
            {

                result = null;
            }
            return result;
        }

        public static Person FindPersonByCardNumber(string CardNumber, FingFaceContext fingerDBModel)
        {
            Person result;
            try
            {
                    // Both card numbers go through Convert.ToInt64, so "007" matches "7", and a
                    // null card counts as 0. A stored non-numeric card throws FormatException,
                    // which the catch turns into null.
                    result = fingerDBModel.Persons.Include("FingerPrints").Include("ClockDevices").AsEnumerable()
                        .FirstOrDefault(person => Convert.ToInt64(person.CardNumber) == Convert.ToInt64(CardNumber));
            }
            catch (Exception)
            {

                result = null;
            }
            return result;
        }

        public static int GetAvailableFingerprintId(FingFaceContext fingerDBModel)
        {
            // Starts at 1, so ids of 1 or below never raise it. An empty table returns 2, and a
            // highest Id of 7 returns 8. On any exception the value becomes 0 and 1 is returned.
            int maxInFingerprintTable = 1;

            try
            {
                    foreach (var finger in fingerDBModel.FingerPrints)
                        if (finger.Id > maxInFingerprintTable)
                            maxInFingerprintTable = finger.Id;
            }
            catch (Exception)
            {
                maxInFingerprintTable = 0;
            }
            return maxInFingerprintTable + 1;
        }

        public static void LoadClocks(Person person)
        {
        }
    }
}
