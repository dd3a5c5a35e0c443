using System;
using System.Diagnostics.CodeAnalysis;

namespace Jalmenex.ProgrammableRelay {
    /// <summary>
    /// Класс содержит информацию об оборудовании и ПО устройства, с которым работает ПК-приложение.
    /// </summary>
    [Serializable]
    public sealed class OnlineDebugProtocolDescription {
        /// <summary>
        /// Версия подключённого устройства в формате (мажорная версия, минорная версия).
        /// </summary>
        [SuppressMessage( "Microsoft.Naming" , "CA1720:IdentifiersShouldNotContainTypeNames" ,
            MessageId = "uint" )]
        public Version Version { get; set; }
    }
}
