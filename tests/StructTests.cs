/*
 * Checks the value behaviour of the generated structs, including equality, ordering, hash codes,
 * Clone and ToString. The generic helper takes a value, an equal copy and a value that must sort
 * after it. The test then adds cases for bare defaults and for structs with no fields of their
 * own.
 */
using System;
using dot;

namespace DoT.Tests
{
    public class StructTests
    {
        /// <summary>
        /// other must compare greater than value. text is the exact string ToString must give.
        /// </summary>
        static void AssertValueSemantics<T>(T value, T same, T other, string text) where T : struct, IComparable, IComparable<T>, IEquatable<T>
        {
            Assert.True(value.Equals(same));
            Assert.True(value.Equals((object)same));
            Assert.Equal(0, value.CompareTo(same));
            Assert.Equal(value.GetHashCode(), same.GetHashCode());
            Assert.False(value.Equals(other));
            Assert.True(value.CompareTo(other) < 0);
            Assert.True(value.CompareTo((object)other) < 0);
            Assert.Equal(text, value.ToString());
            // Comparing with an object of another type must throw, not return an order.
            Assert.Throws<ArgumentException>(() => value.CompareTo("other"));
        }

        [Fact]
        public void StructsCompareCloneAndPrintTheirFields()
        {
            var empty = Guid.Empty.ToString();
            var login = new LoginRequestMessage(Message.Default, 7, "token");
            // "tokens" sorts after "token" because the shorter prefix comes first. The text shows
            // the base struct nested first, with Message printing its Guid, which is Guid.Empty
            // here.
            AssertValueSemantics(login, login.Clone(), new LoginRequestMessage(Message.Default, 7, "tokens"), "LoginRequestMessage(Message(" + empty + "), 7, token)");
            Assert.True(login == login.Clone() && login != LoginRequestMessage.Default);
            // Default holds a zero id and an empty token.
            Assert.Equal(new LoginRequestMessage(Message.Default, 0, ""), LoginRequestMessage.Default);
            // A default-valued struct has a null token
            var unset = new LoginRequestMessage();
            // A null token differs from the empty one and sorts before it.
            Assert.True(unset != LoginRequestMessage.Default && unset.CompareTo(LoginRequestMessage.Default) < 0 && !unset.Equals(LoginRequestMessage.Default));
            // Hashing a null token must not throw and gives the same hash for every bare instance.
            Assert.Equal(unset.GetHashCode(), new LoginRequestMessage().GetHashCode());

            var cast = new CastSpellCommandMessage(CommandMessage.Default, 3);
            AssertValueSemantics(cast, cast.Clone(), new CastSpellCommandMessage(CommandMessage.Default, 4), "CastSpellCommandMessage(CommandMessage(Message(" + empty + ")), 3)");
            Assert.True(cast != CastSpellCommandMessage.Default);

            var upgrade = new UpgradeBuildingCommandMessage(CommandMessage.Default, 5);
            AssertValueSemantics(upgrade, upgrade.Clone(), new UpgradeBuildingCommandMessage(CommandMessage.Default, 6), "UpgradeBuildingCommandMessage(CommandMessage(Message(" + empty + ")), 5)");
            Assert.True(upgrade == upgrade.Clone() && upgrade != UpgradeBuildingCommandMessage.Default);

            // Structs without fields of their own are all equal
            Assert.True(new CommandMessage(Message.Default) == CommandMessage.Default.Clone());
            // A bare new Message() equals Default even when compared as an object.
            Assert.True(Message.Default == Message.Default.Clone() && Message.Default.Equals((object)new Message()));
            // A struct with no fields prints its name followed by empty parentheses.
            Assert.True(Command.Default == Command.Default.Clone() && Command.Default.ToString() == "Command()");
            Assert.True(MessageComponent.Default == MessageComponent.Default.Clone() && MessageComponent.Default.ToString() == "MessageComponent()");
        }
    }
}
