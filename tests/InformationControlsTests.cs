/*
 * Exercises two information controls outside their forms: the person editor, which is handed a
 * person and must give back that same object with its edits applied, and the person grid viewer,
 * which must find a row by a column value and make that row's person current and selected.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.Information.Controls;
using Xunit;

namespace DeviceManagement.Tests
{
    public class InformationControlsTests
    {
        [Fact]
        public void EditorGivesBackThePersonItShows_WithCardNumberZeroWhenAsked()
        {
            var section = new Section { Id = 1, Name = "IT" };
            var editor = new PersonBasicInformationEditor();
            // The placeholder with Id 0 comes first, so value.Section must come back as the real
            // section instance, not the first item.
            editor.CmBoxSection.Items.Add(new Section { Id = 0, Name = "-" });
            editor.CmBoxSection.Items.Add(section);
            var person = new Person { Perno = 12, CardNumber = "", FirstName = "Ali", LastName = "Rezaei", Section = section, Manager = true, ManagerPassword = "9", IsIoAllowed = false };
            editor.Value = person;
            // The card number was empty; after this call the returned person must carry "0".
            editor.SetZeroForCardNumber();
            editor.ReadOnlyPerno = true;

            Person value = editor.Value;
            // Same, not Equal: Value must write into the person it was given rather than build a
            // new one.
            Assert.Same(person, value);
            Assert.Equal(12, value.Perno);
            Assert.Equal("0", value.CardNumber);
            Assert.Equal("Ali", value.FirstName);
            Assert.Same(section, value.Section);
            Assert.Equal("9", value.ManagerPassword);
            Assert.False(value.IsIoAllowed);
            Assert.True(editor.ReadOnlyPerno);
        }

        [Fact]
        public void ViewerFindsANumericPernoAndSelectsItsPerson()
        {
            var people = new List<Person>
            {
                new Person { Perno = 7, CardNumber = "70", FirstName = "A", LastName = "B" },
                new Person { Perno = 123, CardNumber = "1230", FirstName = "C", LastName = "D" },
                new Person { Perno = 12, CardNumber = "120", FirstName = "E", LastName = "F" },
            };
            using (var form = new Form())
            {
                var viewer = new PersonCollectionViewer();
                form.Controls.Add(viewer);
                // The viewer sits on a shown form, so it has a parent and a binding context when
                // the list is bound.
                form.Show();
                viewer.DataSource = people;

                // 12 is in the third row, index 2; 123 must not match it, so the search compares
                // whole values rather than text prefixes.
                Assert.Equal(2, viewer.Find("pernoDataGridViewTextBoxColumn", 12));
                Assert.Same(people[2], viewer.SelectedItem);
                Assert.Same(people[2], viewer.Current);
                Assert.Equal(new[] { people[2] }, viewer.SelectedItems);
                Assert.Equal(people, viewer.Rows);
                // No match gives -1.
                Assert.Equal(-1, viewer.Find("lastNameDataGridViewTextBoxColumn", "Z"));
            }
        }
    }
}
