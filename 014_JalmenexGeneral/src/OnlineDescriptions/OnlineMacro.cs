/*
 * Macro description with Type fixed to Macro and an in-memory installed flag.
 */
using System;
using System.Xml.Serialization;



namespace Jalmenex.General.OnlineDescriptions
{
    [Serializable]
    public sealed class OnlineMacro : ComponentManagerOnlineEntity
    {

        [NonSerialized]
        private bool isInstalled;

        /// <summary>
        /// Excluded from both binary and XML serialization, so it reads false after loading.
        /// </summary>
        [XmlIgnore]
        public bool IsInstalled
        {
            get => isInstalled;
            set => isInstalled = value;
        }

        public override ComponentTypesEnum Type { get => ComponentTypesEnum.Macro; set{} }
    }
}
