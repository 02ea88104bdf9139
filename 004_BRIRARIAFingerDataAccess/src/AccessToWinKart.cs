/*
 * Reads people from two databases reached through the stored connection string: a base database
 * with the person, job, section and system tables, and a yearly database whose catalog name ends
 * in "_" plus two characters read from the SYSTEMs table. Both query methods first build the
 * yearly connection, then take the rules valid on the given Date, then take persons with an open
 * job record. They keep only the people who match on both person number and section code. The
 * string constructor must be used, because every path reads dt, the base context it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.FingerDataAccess.WinKart;

namespace BRIRARIA.FingerDataAccess
{
    public class AccessToWinKart
    {
        /// <summary>
        /// Base-database context. Only the string constructor assigns it; GetYearFromWinkart reads
        /// it directly, and both query methods reach it through ConnectionBrirariaYear.
        /// </summary>
        private DataClasses1DataContext dt;
        private string connectionstring = "";
        public AccessToWinKart()
        {
        }

        public AccessToWinKart(string connectionString)
        {
            connectionstring = connectionString;
            dt = new DataClasses1DataContext(connectionString);
        }

        /// <summary>
        /// Returns an array of anonymous objects (PerNo, Firstname, LastName, Kartno, Section), so
        /// callers only get at the fields through reflection or late binding. The joins are inner
        /// joins, so anyone without a valid rule or a known section is left out.
        /// </summary>
        public System.Array GetPersonsFromWinkart(int Date)
        {
            // The rules come from the yearly database, while the sections just below come from the
            // base database.
            var brirariaYear = new BrirariaYearDataContext(ConnectionBrirariaYear());
            var briraria = new BrirariaYearDataContext(connectionstring);
            List<WSection> sections = briraria.WSections.ToList();
            // Slashes are removed from BEGINDATE and ENDDATE and the rest is parsed as an int, so
            // Date must use the same digit order without separators. Both bounds are inclusive.
            var con = brirariaYear.PrjRules.Where(p => Convert.ToInt32(p.BEGINDATE.Replace("/", "")) <= Date & (Convert.ToInt32(p.ENDDATE.Replace("/", "")) >= Date)).ToList();
            var Persons = new List<PersonRule>();
            foreach (var item in con)
            {
                var person = new PersonRule();
                person.Perno = item.PERNO;
                person.Kartno = item.KARTNO;
                person.SectionId = item.SECTION;
                Persons.Add(person);
            }
            // Only job rows with a null or empty ENDDATE are kept, so people with no open job are
            // dropped. A person with several open rows appears once per row.
            var perss = dt.People.Join(dt.JobInfos,
            p => p.PERNO,
            s => s.PERNO,
            (p, s) => new { p, s }).Where(h => h.s.ENDDATE == default(string) || h.s.ENDDATE == "");
            var persons = perss.Select(h => new { h.p.PERNO, h.p.FIRSTNAME, h.p.LASTNAME });
            var personDTs = new List<PersonsDt>();
            foreach (var person in persons)
            {
                var personDT = new PersonsDt();
                personDT.Firstname = person.FIRSTNAME;
                personDT.LastName = person.LASTNAME;
                personDT.PerNo = person.PERNO;
                personDTs.Add(personDT);
            }
            // Keys are compared exactly here, untrimmed, so padding from fixed-width columns stops
            // a match. Convert.ToInt32 throws if a matched section code is not numeric.
            var values = personDTs
                      .Join(Persons,
                      p => p.PerNo,
                      pr => pr.Perno,
                      (p, pr) => new { p, pr })
                      .Join(sections,
                      c => c.pr.SectionId,
                      section => section.Code,
                      (c, section) => new
                      {
                          c.p.PerNo,
                          c.p.Firstname,
                          c.p.LastName,
                          c.pr.Kartno,
                          Section = new FingerPrintCodeFirstModel.Section()
                          {
                              SectionId = Convert.ToInt32(section.Code),
                              SectionName = section.SectionName
                          }
                      }
                      ).ToArray();
            return values;
        }

        /// <summary>
        /// Works like GetPersonsFromWinkart but trims every field and returns typed Models.Person
        /// objects. It collects rows that cannot be converted and shows them in a warning box
        /// instead of stopping.
        /// </summary>
        public List<Models.Person> GetPersonsListFromWinkart(int Date)
        {
            var brirariaYear = new BrirariaYearDataContext(ConnectionBrirariaYear());
            var briraria = new BrirariaYearDataContext(connectionstring);
            List<WSection> sections = briraria.WSections.ToList();
            var con = brirariaYear.PrjRules.Where(p => Convert.ToInt32(p.BEGINDATE.Replace("/", "")) <= Date & (Convert.ToInt32(p.ENDDATE.Replace("/", "")) >= Date));
            var Persons = new List<PersonRule>();
            foreach (var item in con)
            {
                var person = new PersonRule();
                // Null or empty values become string.Empty, so the trimmed join keys below never
                // see null.
                person.Perno = string.IsNullOrEmpty(item.PERNO) ? string.Empty : item.PERNO.Trim();
                person.Kartno = string.IsNullOrEmpty(item.KARTNO) ? string.Empty : item.KARTNO.Trim();
                person.SectionId = string.IsNullOrEmpty(item.SECTION) ? string.Empty : item.SECTION.Trim();
                Persons.Add(person);
            }
            var perss = dt.People.Join(dt.JobInfos,
            p => p.PERNO,
            s => s.PERNO,
            (p, s) => new { p, s }).Where(h => h.s.ENDDATE == default(string) || h.s.ENDDATE == "");
            var persons = perss.Select(h => new { h.p.PERNO, h.p.FIRSTNAME, h.p.LASTNAME });
            var personDTs = new List<PersonsDt>();
            var errorPerson = new List<string>();
            foreach (var person in persons)
            {
                // A null PERNO makes Trim throw. The row is caught and logged as "PERNO : first
                // last".
                try
                {
                    var personDT = new PersonsDt()
                    {
                        Firstname = string.IsNullOrEmpty(person.FIRSTNAME) ? string.Empty : person.FIRSTNAME.Trim(),
                        LastName = string.IsNullOrEmpty(person.LASTNAME) ? string.Empty : person.LASTNAME.Trim(),
                        PerNo = person.PERNO.Trim()
                    };
                    personDTs.Add(personDT);
                }
                catch
                {
                    errorPerson.Add($"{person.PERNO} : {person.FIRSTNAME} {person.LASTNAME}");
                }
            }
            // Both join keys are trimmed again, so rules and persons match even when one side
            // carries padding.
            var values = personDTs
                      .Join(Persons,
                      p => p.PerNo.Trim(),
                      pr => pr.Perno.Trim(),
                      (p, pr) => new { p, pr })
                      .Join(sections,
                      c => c.pr.SectionId.Trim(),
                      section => section.Code.Trim(),
                      (c, section) => new
                      {
                          c.p.PerNo,
                          c.p.Firstname,
                          c.p.LastName,
                          c.pr.Kartno,
                          Section = new FingerPrintCodeFirstModel.Section()
                          {
                              SectionName = section.SectionName.Trim()
                          }
                      }
                      ).ToList();
            var personList = new List<Models.Person>();
            // Convert.ToInt64 throws for a person number that is not numeric. Such rows are logged
            // by card number, not person number.
            foreach (var item in values)
            {
                try
                {
                    personList.Add(new Models.Person()
                    {
                        FirstName = item.Firstname.Trim(),
                        LastName = item.LastName.Trim(),
                        CardNumber = item.Kartno,
                        Perno = Convert.ToInt64(item.PerNo),
                        Section = new Models.Section()
                        {
                            Name = item.Section.SectionName
                        }
                    });
                }
                catch (Exception)
                {
                    errorPerson.Add($"{item.Kartno} : {item.Firstname.Trim()} {item.LastName.Trim()}");
                }
            }
            if (errorPerson.Any())
            {
                var str = "";
                // Only the first three errors are listed. The "..." line is added when there are
                // more than three, e.g. five errors show three lines plus "...".
                for (int i = 0; i < Math.Min(3, errorPerson.Count); i++)
                {
                    str += errorPerson[i] + Environment.NewLine;
                }
                // Right-to-left reading is used when the UI culture name contains "FA". Otherwise
                // the box is shown with DefaultDesktopOnly.
                System.Windows.Forms.MessageBox.Show(MainResource.UsersCannotConvert + Environment.NewLine + str + (errorPerson.Count > 3 ? Environment.NewLine + "..." : ""),
                    System.Windows.Forms.Application.ProductName,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1,
                    (System.Windows.Forms.Application.CurrentCulture.ToString().ToUpper().Contains("FA") ?
                    System.Windows.Forms.MessageBoxOptions.RtlReading :
                    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly));
            }
            return personList;
        }

        /// <summary>
        /// Returns the last two characters of the first SYSTEMs.Years value after trimming, e.g. a
        /// trimmed "abcd" has length 4, index 2, and gives "cd". It throws if the table is empty or
        /// the value is shorter than two characters.
        /// </summary>
        public string GetYearFromWinkart()
        {
            var brirariaYear = dt.SYSTEMs.Select(p => p.Years);
            // int.Parse of Length.ToString() gives back the length itself, so index is simply
            // length minus 2.
            var index = int.Parse(brirariaYear.ToList()[0].Trim().Length.ToString()) - 2;
            return brirariaYear.ToList()[0].Trim().Substring(index, 2);
        }

        /// <summary>
        /// Builds the connection string for the yearly database by appending "_" and the
        /// two-character year to Initial Catalog, e.g. "Initial Catalog=Briraria" becomes "Initial
        /// Catalog=Briraria_02". Every other key=value part is copied unchanged.
        /// </summary>
        public string ConnectionBrirariaYear()
        {
            var str = "";
            var data = connectionstring.Split(';');
            var tst = "";
            // Each piece is written back followed by ";". An empty piece left by a trailing ";"
            // therefore comes out as a lone ";".
            foreach (var item in data)
            {
                if (item.Contains("Initial Catalog"))
                {
                    // Takes the text between the first and second "=" of the piece.
                    tst = item.Split('=')[1];
                    // GetYearFromWinkart runs a query on dt for each matching piece, so building
                    // this string touches the base database.
                    str += " Initial Catalog=" + tst + "_" + GetYearFromWinkart() + ";";
                    continue;
                }

                str += item + ";";
            }
            return str;
        }
    }
}
