// Stand-in for the game's ports manager (not the game's code): the ports of placed entities, which
// the host connects.
using System.Collections.Generic;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Ports
{
    public class IoPortsManager
    {
        private readonly List<IoPort> m_ports = new List<IoPort>();

        public IReadOnlyList<IoPort> Ports => m_ports;

        public void AddPortAndTryConnect(IoPort port) => m_ports.Add(port);

        public void DisconnectAndRemove(IoPort port)
        {
            port.Disconnect();
            m_ports.Remove(port);
        }
    }
}
