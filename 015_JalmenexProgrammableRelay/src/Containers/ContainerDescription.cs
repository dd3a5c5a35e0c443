/*
 * Mutable description of one container: id, container type, name, hidden flag, detail descriptor
 * file name, program setups, and initial system retain and system RAM values.
 */
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay.Containers
{
    public sealed class ContainerDescription
    {
        /// <summary>
        /// Id stays -1 until a value is assigned.
        /// </summary>
        private int _id = -1;

        private string _typeContainer;

        private ProgrammSetups _programmSetups;

        public int InitialSystemRetainValue { get; set; }

        public int InitialSystemRamValue { get; set; }

        public bool Hidden { get; set; }

        public string Name { get; set; }

        public string DetailDescriptorFileName { get; set; }
        
        public ProgrammSetups Setups
        {
            get => _programmSetups;
            set => _programmSetups = value;
        }

        public int Id
        {
            get => _id;
            set => _id = value;
        }

        public string TypeContainer
        {
            get => _typeContainer;
            set => _typeContainer = value;
        }
    }
}
