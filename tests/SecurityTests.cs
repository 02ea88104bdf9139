/*
 * Exercises the Security classes through xunit facts. An identity holding several roles authorizes
 * an action on an area by consulting its roles' rules. A rule keeps actions and areas that can be
 * removed again with a separate instance of the same name. A control area matches a WinForms
 * control by its own name or by a named parent. Duplicate adds, removing something absent, a
 * whitespace password and a second rule with a taken name are each expected to throw a plain
 * Exception.
 */
using System;
using System.Windows.Forms;
using Security;
using Xunit;
using Action = Security.Action;

namespace DeviceManagement.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Builds a rule holding exactly one action and one area, with an empty string as its third
        /// argument.
        /// </summary>
        private static Rule MakeRule(string name, bool allow, Action action, Area area)
        {
            var rule = new Rule(name, allow, "");
            rule.AddActionToRule(action);
            rule.AddAreaToRule(area);
            return rule;
        }

        [Fact]
        public void AuthorizeAsksEveryRoleAndADenyRuleWinsInItsRole()
        {
            var read = new Action("read", "");
            var persons = new ControlArea("persons", "");
            // Guest gets no rules, so any true result below can only come from clerk's rules.
            var guest = new Role("guest", "");
            var clerk = new Role("clerk", "");
            clerk.AddRuleToRole(MakeRule("allow", true, read, persons));
            var identity = new Identity("user", "pass");
            identity.UserRoles.Add(guest);
            identity.UserRoles.Add(clerk);

            Assert.True(identity.Authorize(read, persons));
            // No rule mentions delete, so an action without a matching rule is refused.
            Assert.False(identity.Authorize(new Action("delete", ""), persons));
            Assert.True(identity.ContainsRole("clerk"));

            // Same role, same action and area as the allow rule; the test expects the deny to
            // override it.
            clerk.AddRuleToRole(MakeRule("deny", false, read, persons));
            Assert.False(identity.Authorize(read, persons));
            // The name "deny" is already taken in this role, so adding fails even though this rule
            // allows.
            Assert.Throws<Exception>(() => clerk.AddRuleToRole(new Rule("deny", true, "")));
        }

        [Fact]
        public void RulesAddAndRemoveByName()
        {
            var rule = new Rule("r", true, "");
            rule.AddActionToRule(new Action("read", ""));
            rule.AddAreaToRule(new ControlArea("persons", ""));
            // A second action with an existing name is refused, and the exception must carry a
            // message.
            var ex = Assert.Throws<Exception>(() => rule.AddActionToRule(new Action("read", "")));
            Assert.False(string.IsNullOrEmpty(ex.Message));

            // Removal uses new instances, so they are matched by value rather than by reference.
            rule.RemoveActionFromRule(new Action("read", ""));
            rule.RemoveAreaFromRule(new ControlArea("persons", ""));
            Assert.Empty(rule.GetActions());
            Assert.Empty(rule.GetAreas());
            Assert.Throws<Exception>(() => rule.RemoveActionFromRule(new Action("read", "")));
            // A password of only whitespace is rejected by the constructor.
            Assert.Throws<Exception>(() => new Identity("user", " "));
        }

        [Fact]
        public void ControlAreaHoldsTheNamedControlAndWhatIsInsideIt()
        {
            var panel = new Panel { Name = "persons" };
            var button = new Button { Name = "save" };
            panel.Controls.Add(button);
            var area = new ControlArea("persons", "");
            // The button is named "save", so it is matched through its parent panel named
            // "persons".
            Assert.True(area.Contains(button));
            // "persons2" only starts with the area name and has no parent, so a prefix match is
            // not enough.
            Assert.False(area.Contains(new Button { Name = "persons2" }));
        }
    }
}
