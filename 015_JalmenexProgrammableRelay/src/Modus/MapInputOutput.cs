/*
 * MapInputOutput holds one MapModule slot per module, each giving pointers to that module's input
 * and output areas and their sizes. The slots start out null.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Modus
{
    class MapInputOutput
    {
        internal MapInputOutput(Int32 modulesCount)
        {
            modules = new MapModule[modulesCount];
        }

        internal MapModule[] Modules
        {
            get { return modules; }
        }
        MapModule[] modules;
    }

    class MapModule
    {
        public MapModule()
        {
        }

        [BingoField(BingoFieldType.Pointer)]
        public Int32 addressInput;

        [BingoField(BingoFieldType.Pointer)]
        public Int32 addressOutput;

        public Byte sizeInput;
        public Byte sizeOutput;
    }

}
