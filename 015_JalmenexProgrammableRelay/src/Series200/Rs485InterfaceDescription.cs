/*
 * A serializable set of six integer line settings for an Rs485 interface: protocol, speed, parity,
 * stop bits, data bits and timeout. The properties only store values, so ranges and units are not
 * checked here.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Runtime serialization copies these private backing fields.
    /// </summary>
    [Serializable]
    public sealed class Rs485InterfaceDescription : BaseInterfaceDescription
    {
        private int _protocol;
        public int Protocol
        {
            get => _protocol;
            set => _protocol = value;
        }

        private int _speed;
        public int Speed
        {
            get => _speed;
            set => _speed = value;
        }

        private int _parity;
        public int Parity
        {
            get => _parity;
            set => _parity = value;
        }

        private int _stopBits;
        public int StopBits
        {
            get => _stopBits;
            set => _stopBits = value;
        }

        private int _dataBits;
        public int DataBits
        {
            get => _dataBits;
            set => _dataBits = value;
        }

        private int _timeout;
        public int Timeout
        {
            get => _timeout;
            set => _timeout = value;
        }
    }
}
