/*
 * Maps integer codes to the builder delegates used during compilation, plus a second table of
 * alternate block factories keyed by a subset of the same codes. Both tables are built once when
 * the type initializes and are read through static properties. A caller looks up a code to get the
 * builder that turns a ProgramCode into an object, or, in the alternate table, into a
 * FunctionalBlockInstance using the bool and contract passed in.
 */
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling {
    public sealed class BuilderLibrary {
        /// <summary>
        /// Returns the shared dictionary instance itself, so any change a caller makes to it is
        /// seen by every other caller.
        /// </summary>
        public static Dictionary<int, Func<ProgramCode, IBuilderContract, object>> Builders { get { return builders; } }
        /// <summary>
        /// Holds six codes, each of which also appears in Builders with the same builder class; for
        /// example, 23 maps to BlinkBuilder in both tables.
        /// </summary>
        public static Dictionary<int, Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>> FactoryAlternative { get { return factoryAlternative; } }

        /// <summary>
        /// The private constructor leaves only the static members usable.
        /// </summary>
        private BuilderLibrary() { }

        /// <summary>
        /// Many codes share one delegate, such as LogicBuilder.Build or SimpleBuilder.Build. A code
        /// listed twice would make the collection initializer's Add throw, which fails type
        /// initialization.
        /// </summary>
        private static Dictionary<int, Func<ProgramCode, IBuilderContract, object>> InitializeBuilders() {
            return new Dictionary<int, Func<ProgramCode, IBuilderContract, object>>() {
                {5, LogicBuilder.Build},
                {4, LogicBuilder.Build}, {6, LogicBuilder.Build},
                {14, LogicBuilder.Build}, 
                {30, ConstantBuilder.Build}, 
                  {19, CtuBuilder.Build},
                {42, CtnBuilder.Build},
                {17, TonBuilder.Build}, {18, TofBuilder.Build},
                {31, TpBuilder.Build}, {23, BlinkBuilder.Build},
                {41, StoreFbBuilder.Build},

                {12, LoadBuilder.Build},
                {13, StoreBuilder.Build}, {15, SimpleBuilder.Build},
                {16, SimpleBuilder.Build}, {7, SimpleBuilder.Build},
                {33, SimpleBuilder.Build}, {34, SimpleBuilder.Build},
                {32, SimpleBuilder.Build},

                {8, SimpleBuilder.Build}, {46, SimpleBuilder.Build},
                {47, SimpleBuilder.Build}, {48, SimpleBuilder.Build},
                {49, SimpleBuilder.Build}, {50, SimpleBuilder.Build},
                {51, SimpleBuilder.Build}, {21, SimpleBuilder.Build},
                {22, SimpleBuilder.Build}, {37, SimpleBuilder.Build},
                {38, SimpleBuilder.Build}, {25, SimpleBuilder.Build},
                {24, SimpleBuilder.Build}, {44, SimpleBuilder.Build},
                {2, LshiftBuilder.Build},
                 { 3, RshiftBuilder.Build},

                {9, SimpleBuilder.Build}, {52, SimpleBuilder.Build},
                  {43, SimpleBuilder.Build},

                {53, SimpleBuilder.Build}, {27, SimpleBuilder.Build},
                {28, SimpleBuilder.Build}, {29, SimpleBuilder.Build},
                {35, DupBuilder.Build},

                {20, SimpleBuilder.Build}, {39, SimpleBuilder.Build},
            };
        }

        /// <summary>
        /// Each entry pairs a code with the CreateAlternateBlock method of the same builder that
        /// Builders uses for that code.
        /// </summary>
        private static Dictionary<int, Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>> InitializeFactoryAlternative() {
            return new Dictionary<int, Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>>() {
                {23, BlinkBuilder.CreateAlternateBlock},
                { 42, CtnBuilder.CreateAlternateBlock},
                            {19, CtuBuilder.CreateAlternateBlock},
                            {17, TonBuilder.CreateAlternateBlock}, {18, TofBuilder.CreateAlternateBlock},
                {31, TpBuilder.CreateAlternateBlock}, 
            };
        }

        /// <summary>
        /// Static field initializers run in textual order, before the class is first used.
        /// </summary>
        private static readonly Dictionary<int, Func<ProgramCode, IBuilderContract, object>> builders = InitializeBuilders();
        private static readonly Dictionary<int, Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>> factoryAlternative = InitializeFactoryAlternative();
    }
}
