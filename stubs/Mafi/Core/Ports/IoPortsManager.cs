// Stand-in for the game's ports manager (not the game's code): the ports of placed entities; a port
// added connects to a free port that stands on its tile facing it.
using System.Collections.Generic;
using Mafi.Serialization;
using System.Linq;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Ports
{
    [GenerateSerializer]
    public class IoPortsManager
    {
        private readonly List<IoPort> m_ports = new List<IoPort>();

        public IReadOnlyList<IoPort> Ports => m_ports;

        /// <summary>Adds the port and connects it to a free port that it can connect to.</summary>
        public void AddPortAndTryConnect(IoPort port)
        {
            m_ports.Add(port);
            IoPort other = m_ports.FirstOrDefault(p => p.IsNotConnected && port.CanConnectTo(p));
            if (port.IsNotConnected && other != null)
                port.ConnectTo(other);
        }

        public void DisconnectAndRemove(IoPort port)
        {
            port.Disconnect();
            m_ports.Remove(port);
        }
    }
}
