/*
 * Exercises the shared base types of the common library and its date editors. A test-only Member
 * and Group pair builds a small tree, which is checked for owners, hyphen-joined full names,
 * lookup, cloning and subtraction. Later tests check property-change events, the selector of saved
 * instances, Persian calendar formatting and parsing, and the date, date-range and time-range
 * editors. Each test builds its own objects. The selector test expects its list to follow Save and
 * Delete on the member.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using BRIRARIA.Common;
using BRIRARIA.Common.Controls;
using Xunit;
using static DeviceManagement.Tests.FormDriver;

namespace DeviceManagement.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Concrete member used wherever the tests need a MemberBase; it adds nothing beyond the
        /// name constructor.
        /// </summary>
        private class Member : MemberBase
        {
            public Member(string name) : base(name) { }
        }

        /// <summary>
        /// Concrete group for the tests; its three factory overrides hand the base class a Group or
        /// a Member whenever it asks for a new child group or member.
        /// </summary>
        private class Group : GroupBase
        {
            public Group(string name) : base(name) { }
            public Group(string name, GroupBase group) : base(name, group) { }
            protected override GroupBase CreateInstance(string name) => new Group(name);
            protected override GroupBase CreateInstance(string name, GroupBase group) => new Group(name, group);
            protected override MemberBase CreateMemberInstance(string name) => new Member(name);
        }

        [Fact]
        public void GroupTreeGivesOwnersAndFullNames_AndCloneLeavesTheSourceAlone()
        {
            var root = new Group("Root");
            GroupBase sub = root.AddGroup("Sub");
            MemberBase m1 = sub.AddMember("m1");
            Assert.Same(sub, m1.Owner);
            // Full names join each level's name with hyphens from the root down, so Root, Sub and
            // m1 give Root-Sub-m1.
            Assert.Equal("Root-Sub-m1", m1.FullName);
            // Looking up that full name from the root, with both flags set, must return the very
            // same m1 instance, not an equal copy.
            Assert.Same(m1, root.GetMemberByName("Root-Sub-m1", true, true));
            // The first unnamed member the root creates carries index 0 in its default name.
            Assert.Equal("عضو 0", root.NewMember().Name);
            // Count on the root covers its direct children only: Sub and the new member make 2,
            // while m1 sits under Sub and is not counted.
            Assert.Equal(2, root.Count);

            // The clone still contains m1, yet m1's full name stays Root-Sub-m1 afterwards, so
            // cloning must not re-own the source's members.
            var clone = (GroupBase)sub.Clone();
            Assert.Equal("Sub", clone.Name);
            Assert.True(clone.ContainsMember(m1));
            Assert.Equal("Root-Sub-m1", m1.FullName);
            // Subtracting sub from itself gives an empty result while sub keeps its one member, so
            // Subtract must build a new group instead of emptying sub.
            Assert.Equal(0, sub.Subtract(sub).TotalCount);
            Assert.Equal(1, sub.TotalCount);
        }

        [Fact]
        public void ChangesRaiseChangingAndChanged_OnlyOnARealChange()
        {
            var member = new Member("a");
            string changing = null, changed = null;
            member.Changing += (s, e) => changing = e.PropertyName;
            member.Changed += (s, e) => changed = e.PropertyName;
            // Assigning Name its current value must raise no Changed event and leave Modified
            // false.
            member.Name = "a";
            Assert.Null(changed);
            Assert.False(member.Modified);
            member.Code = 5;
            Assert.Equal("Code", changing);
            Assert.Equal("Code", changed);
            Assert.True(member.Modified);

            var group = new Group("g");
            int count = 0;
            group.Changed += (s, e) => count++;
            // Setting IsChanged and then Description each raise one Changed event, so count ends
            // at 2.
            group.IsChanged = true;
            group.Description = "d";
            Assert.Equal(2, count);
        }

        [Fact]
        public void SelectorListsSavedInstancesOfItsType()
        {
            var saved = new Member("saved");
            // Only the saved member may appear in the selector; the second member is created but
            // never saved.
            saved.Save();
            new Member("unsaved");
            var selector = new MemberBaseSelector { Type = typeof(Member) };
            Assert.Equal(new object[] { saved }, selector.Items.Cast<object>().ToArray());
            saved.Delete();
            // Assigning Type again makes the selector reload, and after Delete nothing is left to
            // list.
            selector.Type = typeof(Member);
            Assert.Empty(selector.Items);
            Assert.Empty(DatabaseEnabled.GetInstanceList(null));
        }

        [Fact]
        public void DatesAreWrittenInThePersianCalendar()
        {
            var date = new DateTime(2024, 3, 20, 9, 5, 7);
            // With only the last flag set, the result is the bare year/month/day with a four-digit
            // year.
            Assert.Equal("1403/01/01", BRIRARIADateTime.DateToString(date, false, false, false, true));
            Assert.Equal("چهارشنبه 1403 / 01 / 01 09:05:07", BRIRARIADateTime.DateToString(date, showDayOfWeak: true, showTime: true, showSpace: true, showHHmm: false));
            // Unlike the first call, the year loses its century here: 03 instead of 1403.
            Assert.Equal("03/01/01", BRIRARIADateTime.FormatDate(date, false, true, false, true));
            // DateTime's minimum value formats as an empty string instead of a Persian date.
            Assert.Equal("", BRIRARIADateTime.FormatDate(new DateTime(1, 1, 1), true, true, false, true));
            // Day 31 of February 2024 is expected to come back as the month's last day, 29,
            // because 2024 is a leap year.
            Assert.Equal(new DateTime(2024, 2, 29), BRIRARIADateTime.StringToDate("2024/02/31", true, true, true, false, false, false));
            // Month 13 does not exist; the fifth flag decides between returning null here and
            // throwing FormatException on the next line.
            Assert.Null(BRIRARIADateTime.StringToDate("1403/13/01", true, true, false, true, false, false));
            Assert.Throws<FormatException>(() => BRIRARIADateTime.StringToDate("1403/13/01", true, true, false, true, true, false));

            // The date editor keeps its date when it is switched to the Gregorian calendar.
            var editor = new DateEditor { IncludeCentury = true, Value = date.Date };
            Assert.Equal("1403/01/01", editor.Text);
            editor.IsPersianCalendar = false;
            Assert.Equal("2024/03/20", editor.Text);
            Assert.Equal(date.Date, editor.Value);

            // A year-less editor gives back the year of the date it was given, not the current one.
            var monthAndDay = new DateEditor { IncludeYear = false, Value = new DateTime(2019, 5, 3) };
            Assert.Equal(new DateTime(2019, 5, 3), monthAndDay.Value);
            monthAndDay.IncludeYear = true;
        }

        [Fact]
        public void DateTimeRangeEditorGivesBackTheRangeItIsGiven()
        {
            var editor = new DateTimeRangeEditor { IncludeCentury = true };
            var begin = new DateTime(1990, 3, 20, 9, 15, 0);
            // A null end date must come back as null rather than being filled in by the editor.
            editor.Value = new DateTimeRange { BeginDateTime = begin, EndDateTime = null };
            Assert.Equal(begin, editor.Value.BeginDateTime);
            Assert.Null(editor.Value.EndDateTime);
        }

        [Fact]
        public void TimeRangeEditorKeepsItsTimesInEveryLayout()
        {
            // A vertical layout without labels and with fixed cell sizes; the times must survive
            // it as in any other layout.
            var editor = new TimeRangeEditor { ColumnSize = 40, RowSize = 20, IsVertical = true, ShowLables = false };
            editor.Value = new TimeRange { BeginTime = new DateTime(2020, 1, 1, 8, 30, 0), EndTime = new DateTime(2020, 1, 1, 17, 5, 0) };
            Assert.Equal(new TimeSpan(8, 30, 0), editor.Value.BeginTime.TimeOfDay);
            Assert.Equal(new TimeSpan(17, 5, 0), editor.Value.EndTime.TimeOfDay);

            // A time that can't be read keeps the focus in the editor; nothing is thrown.
            Get<TimeEditor>(editor, "BeginTimeEditor").Text = "99:99";
            var validating = new CancelEventArgs();
            // OnValidating is not public, so reflection calls it directly with event args that the
            // test can then inspect.
            typeof(TimeRangeEditor).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { validating });
            Assert.True(validating.Cancel);
        }
    }
}
