/*
 * Maps function-block codes to the builders that emit them, using two static tables built once
 * when the type is first used. Builders maps each FB code to a function that takes the program
 * being compiled and the element's IBuilderContract, appends instructions to the program, and
 * returns a builder-specific object, which may be null. FactoryAlternative maps the integer value
 * of a code to a function that only gets or creates the block instance for a contract.
 * ReadFbBuilder and StoreFbBuilder look up the target contract's IdFB there, so that table covers
 * only the eight kinds whose builders create block instances.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;


namespace Jalmenex.Compiling
{
  /// <summary>
  /// Фабрика построения алгоритма
  /// </summary>
  public static class BuilderFactory
  {
    /// <summary>
    /// The collection initializer calls Add for each pair, so listing a code twice throws
    /// ArgumentException during type initialization, and the first use of BuilderFactory then fails
    /// with TypeInitializationException.
    /// </summary>
    private static Dictionary<FB, Func<ProgramCode, IBuilderContract, Object>> InitializeBuilders()
    {
      // One delegate serves many codes because SimpleBuilder takes the opcode from the contract's
      // IdFB, not from the table key.
      var simpleBuilder = new Func<ProgramCode, IBuilderContract, Object>(SimpleBuilder.Build);
      var constantBuilder = new Func<ProgramCode, IBuilderContract, Object>(ConstantBuilder.Build);
      var ctuBuilder = new Func<ProgramCode, IBuilderContract, Object>(CtuBuilder.Build);
      var ctnBuilder = new Func<ProgramCode, IBuilderContract, Object>(CtnBuilder.Build);
      var tonBuilder = new Func<ProgramCode, IBuilderContract, Object>(TonBuilder.Build);
      var tofBuilder = new Func<ProgramCode, IBuilderContract, Object>(TofBuilder.Build);
      var tpBuilder = new Func<ProgramCode, IBuilderContract, Object>(TpBuilder.Build);
      var blinkBuilder = new Func<ProgramCode, IBuilderContract, Object>(BlinkBuilder.Build);
      var storeFbBuilder = new Func<ProgramCode, IBuilderContract, Object>(StoreFbBuilder.Build);
      var readFbBuilder = new Func<ProgramCode, IBuilderContract, Object>(ReadFbBuilder.Build);
      var loadBuilder = new Func<ProgramCode, IBuilderContract, Object>(LoadBuilder.Build);
      var storeBuilder = new Func<ProgramCode, IBuilderContract, Object>(StoreBuilder.Build);
      var rLoadBuilder = new Func<ProgramCode, IBuilderContract, Object>(Compiling.Builders.RLoadBuilder.Build);
      var rSaveBuilder = new Func<ProgramCode, IBuilderContract, Object>(RSaveBuilder.Build);
      var pidBuilder = new Func<ProgramCode, IBuilderContract, Object>(Compiling.Builders.PidBuilder.Build);
      var pidregBuilder = new Func<ProgramCode, IBuilderContract, Object>(Compiling.Builders.PidRegBuilder.Build);
      var dupBuilder = new Func<ProgramCode, IBuilderContract, Object>(DupBuilder.Build);
      // AND, OR, XOR and NOT emit their opcode just as SimpleBuilder would, but LogicBuilder
      // returns the result of AddFunctionalBlockToCode instead of null.
      var logicBuilder = new Func<ProgramCode, IBuilderContract, object>(LogicBuilder.Build);
      // STACKTOSTACK has no entry because StackToStackBuilder.Build takes cell indexes and a size,
      // not a contract, and is called directly; indexing this table with a code that is not listed
      // throws KeyNotFoundException.
      var dictionary = new Dictionary<FB, Func<ProgramCode, IBuilderContract, Object>> {
        { FB.F_OUT, simpleBuilder },
        { FB.SWAP, simpleBuilder },
        { FB.AND, logicBuilder },
        { FB.OR, logicBuilder },
        { FB.XOR, logicBuilder },
        { FB.NOT, logicBuilder },
        { FB.CONSTANT, constantBuilder },
        { FB.CTU, ctuBuilder },
        { FB.CTN, ctnBuilder },
        { FB.TON, tonBuilder},
        { FB.TOF, tofBuilder },
        { FB.TP, tpBuilder},
        { FB.BLINK, blinkBuilder },
        { FB.STORE_FB, storeFbBuilder },
        { FB.READ_FB, readFbBuilder },
        { FB.LOAD, loadBuilder },
        { FB.STORE, storeBuilder },
        { FB.RLOAD, rLoadBuilder },
        { FB.RSAVE, rSaveBuilder },
        { FB.CTUD, simpleBuilder },
        { FB.NOP, simpleBuilder },
        { FB.RETURN, simpleBuilder },
        { FB.GOTO, simpleBuilder },
        { FB.IF_JUMP, simpleBuilder },
        { FB.CALL, simpleBuilder },
        { FB.CMP_JUMP_EQ, simpleBuilder },
        { FB.CMP_JUMP_NE, simpleBuilder },
        { FB.CMP_JUMP_LT, simpleBuilder },
        { FB.CMP_JUMP_LE, simpleBuilder },
        { FB.CMP_JUMP_GT, simpleBuilder },
        { FB.CMP_JUMP_GE, simpleBuilder },
        { FB.ADD, simpleBuilder },
        { FB.SUB, simpleBuilder },
        { FB.MUL, simpleBuilder },
        { FB.DIV, simpleBuilder },
        { FB.MOD, simpleBuilder },
        { FB.POP, simpleBuilder },
        { FB.CMP, simpleBuilder },
        { FB.EQ, simpleBuilder },
        { FB.LSHIFT, new Func<ProgramCode, IBuilderContract, object>(LshiftBuilder.Build) },
        { FB.RSHIFT, new Func<ProgramCode, IBuilderContract, object>(RshiftBuilder.Build) },
        { FB.NE, simpleBuilder },
        { FB.LT, simpleBuilder },
        { FB.LE, simpleBuilder },
        { FB.GT, simpleBuilder },
        { FB.GE, simpleBuilder },
        { FB.FTOI, simpleBuilder },
        { FB.ITOF, simpleBuilder },
        { FB.DUP, dupBuilder },
        { FB.NEG, simpleBuilder },
        { FB.INC, simpleBuilder },
        { FB.DEC, simpleBuilder },
        { FB.PID, pidBuilder },
        { FB.PID_REG, pidregBuilder },
        { FB.RESET, simpleBuilder },
      };
      return dictionary;
    }

    /// <summary>
    /// Keyed by Int32 rather than FB because callers index it with a contract's IdFB. Each function
    /// returns the instance already in program.ListBlockInstance for the contract, or creates and
    /// records one. The Boolean picks Dram instead of Retain2 for one state variable in the CTU,
    /// CTN, TON and TOF builders; BlinkBuilder ignores it.
    /// </summary>
    private static Dictionary<Int32, Func<ProgramCode, Boolean, IBuilderContract, FunctionalBlockInstance>> InitializeFactoryAlternative()
    {
      var ctuBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(CtuBuilder.CreateAlternateBlock);
      var ctnBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(CtnBuilder.CreateAlternateBlock);
      var tonBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(TonBuilder.CreateAlternateBlock);
      var tofBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(TofBuilder.CreateAlternateBlock);
      var tpBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(TpBuilder.CreateAlternateBlock);
      var blinkBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(BlinkBuilder.CreateAlternateBlock);
      var pidBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(Compiling.Builders.PidBuilder.CreateAlternateBlock);
      var pidregBuilder = new Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>(Compiling.Builders.PidRegBuilder.CreateAlternateBlock);
      var dictionary = new Dictionary<Int32, Func<ProgramCode, Boolean, IBuilderContract, FunctionalBlockInstance>> {
        { (Int32)FB.BLINK, blinkBuilder },
        { (Int32)FB.CTN, ctnBuilder},
        { (Int32)FB.CTU, ctuBuilder},
        { (Int32)FB.TON, tonBuilder},
        { (Int32)FB.TOF, tofBuilder},
        { (Int32)FB.TP, tpBuilder},
        { (Int32)FB.PID, pidBuilder },
        { (Int32)FB.PID_REG, pidregBuilder },
      };
      return dictionary;
    }

    /// <summary>
    /// A read or write aimed at a block without an entry here, such as AND, throws
    /// KeyNotFoundException at the lookup.
    /// </summary>
    public static Dictionary<Int32, Func<ProgramCode, bool, IBuilderContract, FunctionalBlockInstance>> FactoryAlternative { get; } = InitializeFactoryAlternative();

    /// <summary>
    /// The getter hands out this same instance each time, so an entry added or replaced through
    /// Builders is seen by every later caller.
    /// </summary>
    private static readonly Dictionary<FB, Func<ProgramCode, IBuilderContract, Object>> _builders = InitializeBuilders();

    /// <summary>
    /// Список объетов функций генерации конкретной
    /// функциональной инструкции.
    /// </summary>
    public static Dictionary<FB, Func<ProgramCode, IBuilderContract, Object>> Builders
    {
      get
      {
        return _builders;
      }
    }
  }
}
