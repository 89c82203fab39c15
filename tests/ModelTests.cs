/*
 * Checks the generated serialization models against real buffers. The helpers write values, copy
 * out the written bytes and read them back through a second model attached to those bytes. The
 * tests cover every model's round trip and every struct's field model. They also check how an
 * empty string is stored and that Verify rejects bytes written by another struct type or cut
 * short.
 */
using System;
using dot;
using FBE.dot;

namespace DoT.Tests
{
    public class ModelTests
    {
        // Serializes two values one after the other, then reads them back through a second model attached to the bytes
        static void AssertRoundTrip<T>(dynamic writer, dynamic reader, T first, T second)
        {
            long firstSize = writer.Serialize(first);
            Assert.True(firstSize > 0);
            Assert.True(writer.Verify());
            // Next moves the writer past the first value, so the second is written after it and
            // the buffer grows to the sum of both sizes, for example 24 and 30 giving 54.
            writer.Next(firstSize);
            long secondSize = writer.Serialize(second);
            Assert.Equal(firstSize + secondSize, (long)writer.Buffer.Size);

            // The reader works only on the writer's bytes, so the values must come back from the
            // bytes alone and not from state kept in the writer.
            reader.Attach(((FBE.Buffer)writer.Buffer).Data, 0L);
            Assert.True(reader.Verify());
            T value;
            Assert.Equal(firstSize, (long)reader.Deserialize(out value));
            Assert.Equal(first, value);
            // The reader must skip the same firstSize the writer used, or the second Verify and
            // Deserialize would start inside the first value.
            reader.Next(firstSize);
            Assert.True(reader.Verify());
            Assert.Equal(secondSize, (long)reader.Deserialize(out value));
            Assert.Equal(second, value);
        }

        /// <summary>
        /// The value is set through one field model and read through a new one at the same offset,
        /// so the result must come from the buffer bytes.
        /// </summary>
        static void AssertFieldModel<T>(Func<FBE.Buffer, long, FBE.FieldModelValueType<T>> create, T value) where T : struct
        {
            var buffer = new FBE.Buffer();
            buffer.Allocate(4);
            create(buffer, 0).Set(value);
            create(buffer, 0).Get(out T result);
            Assert.Equal(value, result);
        }

        /// <summary>
        /// Returns a copy of only the bytes Serialize reported, so a model attached later sees
        /// exactly one value and a copy that is cut short really ends early.
        /// </summary>
        static byte[] Serialize(dynamic model, object value)
        {
            long size = model.Serialize((dynamic)value);
            return ((FBE.Buffer)model.Buffer).Data.AsSpan(0, (int)size).ToArray();
        }

        [Fact]
        public void EachModelSerializesVerifiesAndDeserializesTwoValues()
        {
            // Each second value is the bare struct default, not the type's Default instance, so
            // both kinds of value must survive the round trip.
            AssertRoundTrip(new MessageModel(), new MessageModel(), Message.Default, new Message());
            AssertRoundTrip(new CommandModel(), new CommandModel(), Command.Default, new Command());
            AssertRoundTrip(new MessageComponentModel(), new MessageComponentModel(), MessageComponent.Default, new MessageComponent());
            AssertRoundTrip(new CommandMessageModel(), new CommandMessageModel(), CommandMessage.Default, new CommandMessage(Message.Default));
            // The second value pairs a negative id with a non-ASCII token.
            AssertRoundTrip(new LoginRequestMessageModel(), new LoginRequestMessageModel(), new LoginRequestMessage(Message.Default, 42, "secret token"), new LoginRequestMessage(Message.Default, -1, "ü"));
            // The extreme int values check that the ids keep their full range.
            AssertRoundTrip(new CastSpellCommandMessageModel(), new CastSpellCommandMessageModel(), new CastSpellCommandMessage(CommandMessage.Default, 9), new CastSpellCommandMessage(CommandMessage.Default, int.MaxValue));
            AssertRoundTrip(new UpgradeBuildingCommandMessageModel(), new UpgradeBuildingCommandMessageModel(), new UpgradeBuildingCommandMessage(CommandMessage.Default, 12), new UpgradeBuildingCommandMessage(CommandMessage.Default, int.MinValue));
        }

        [Fact]
        public void EachStructCreatesItsFieldModel()
        {
            AssertFieldModel(Message.CreateFieldModel, Message.Default);
            AssertFieldModel(Command.CreateFieldModel, Command.Default);
            AssertFieldModel(MessageComponent.CreateFieldModel, MessageComponent.Default);
            AssertFieldModel(CommandMessage.CreateFieldModel, CommandMessage.Default);
            AssertFieldModel(LoginRequestMessage.CreateFieldModel, new LoginRequestMessage(Message.Default, 3, "abc"));
            AssertFieldModel(CastSpellCommandMessage.CreateFieldModel, new CastSpellCommandMessage(CommandMessage.Default, 4));
            AssertFieldModel(UpgradeBuildingCommandMessage.CreateFieldModel, new UpgradeBuildingCommandMessage(CommandMessage.Default, 5));
        }

        [Fact]
        public void EmptyStringIsStoredAsZeroOffset()
        {
            var model = new LoginRequestMessageModel();
            long size = model.Serialize(new LoginRequestMessage(Message.Default, 1, ""));
            // The expected size is the fixed sum 24. After the round trip the token must be an
            // empty string, not null.
            Assert.Equal(4 + 4 + 8 + 4 + 4, size);
            Assert.True(model.Verify());

            var reader = new LoginRequestMessageModel();
            reader.Attach(model.Buffer.Data, 0);
            reader.Deserialize(out var value);
            Assert.Equal("", value.token);
        }

        [Fact]
        public void VerifyFailsOnAnotherStructTypeOrCutBytes()
        {
            var castSpell = Serialize(new CastSpellCommandMessageModel(), new CastSpellCommandMessage(CommandMessage.Default, 1));
            var upgrade = new UpgradeBuildingCommandMessageModel();
            upgrade.Attach(castSpell, 0);
            // The bytes have the same base layout, but Verify must still reject them because they
            // were written by a different struct type.
            Assert.False(upgrade.Verify());
            var command = new CommandMessageModel();
            command.Attach(castSpell, 0);
            // Even the base CommandMessage model rejects a derived struct's bytes.
            Assert.False(command.Verify());

            // Cut inside the struct header
            var cast = new CastSpellCommandMessageModel();
            cast.Attach(castSpell.AsSpan(0, 12).ToArray(), 0);
            Assert.False(cast.Verify());

            // Cut inside the token's bytes
            var login = Serialize(new LoginRequestMessageModel(), new LoginRequestMessage(Message.Default, 1, "token"));
            var loginModel = new LoginRequestMessageModel();
            loginModel.Attach(login.AsSpan(0, login.Length - 2).ToArray(), 0);
            Assert.False(loginModel.Verify());
            // With the full bytes attached again Verify passes, so the earlier failure came only
            // from the two missing bytes.
            loginModel.Attach(login, 0);
            Assert.True(loginModel.Verify());
        }
    }
}
