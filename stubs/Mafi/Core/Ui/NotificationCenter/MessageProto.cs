// Stand-in for the game's prototypes (not the game's code): a message of the notification center (a tutorial).
using System;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Ui.NotificationCenter
{
    public class MessageProto : Proto
    {
        public new readonly struct ID : IEquatable<ID>
        {
            public readonly string Value;

            public ID(string value) { Value = value; }

            public bool Equals(ID other) => Value == other.Value;
            public override bool Equals(object obj) => obj is ID other && Equals(other);
            public override int GetHashCode() => Value?.GetHashCode() ?? 0;
            public override string ToString() => Value;
        }

        public MessageProto(Proto.ID id, Str strings) : base(id, strings) { }
    }
}
