/*
 * Builds a relay program as a flat integer list: each operand goes before the opcode the generator
 * creates for its function block, Halt appends the end marker, and callers read the result through
 * a read-only view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Jalmenex.ProgrammableRelay {
    public class Program {

        Generator generator;
        List<int> code = new List<int>();

        internal Program(Generator generator) {
            this.generator = generator;
        }

        public void Load(int index) {
            code.Add(index);
            code.Add(generator.Create(FB.LOAD));
        }

        public void Store(int index) {
            code.Add(index);
            code.Add(generator.Create(FB.STORE));
        }

        public void Cmd(int instance) {
            code.Add(instance);
        }

        public void Cmd(FB id) {
            code.Add(generator.Create(id));
        }

        public void Halt() {
            code.Add(Constants.EndOfProgram);
        }

        public ReadOnlyCollection<int> GetCode() {
            // The view wraps the live list rather than a copy, so it shows later appends.
            return code.AsReadOnly();
        }
    }
}
