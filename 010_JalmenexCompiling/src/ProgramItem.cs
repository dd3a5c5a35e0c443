/*
 * Pairs a program with its building elements and the id of the document that owns it. It verifies
 * a hash by asking the program's generator whether the hash equals the project hash. ProgramLinker
 * compiles it by feeding Elements into Program.
 */
namespace Jalmenex.Compiling
{
    using Jalmenex.ProgrammableRelay;
    using System;
    using System.Collections.Generic;

    public sealed class ProgramItem : IProgramVerification
    {
        private readonly ProgramCode _program;

        public ProgramItem(ProgramCode program, IList<IBuildingElement> elements, Guid ownerDocumentId)
        {
            this.Elements = elements;
            this.OwnerDocumentId = ownerDocumentId;
            this._program = program;
        }

        public bool CheckProgramByHash(uint hash)
        {
            return this._program.Generator.EqualsProjectHash(hash);
        }

        public Guid OwnerDocumentId { get; }

        public ProgramCode Program =>
            this._program;

        public IList<IBuildingElement> Elements { get; }
    }
}
