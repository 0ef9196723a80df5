// Stand-in for the game's source of port ids (not the game's code).
namespace Mafi.Core.Ports.Io
{
    [Mafi.Serialization.GenerateSerializer]
    public class IoPortIdFactory
    {
        private int m_lastId;

        public IoPortId GetNextId() => new IoPortId(++m_lastId);
    }
}
