namespace TransportLevel
{
    /// <summary>
    /// Modes of requests to the PLC
    /// </summary>
    public enum ReadWriteMode
    {
        /// <summary>
        /// Write data mode
        /// </summary>
        Write = 0, 
        /// <summary>
        /// Read data mode
        /// </summary>
        Read = 1
    }
}
