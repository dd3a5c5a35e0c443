namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Instruction codes. Values are not in declaration order and have gaps, so members must not be
    /// renumbered or reordered by value.
    /// </summary>
    public enum FB
    {
        /// <summary>
        /// Marks "no instruction"; it is not a valid code.
        /// </summary>
        None = -1,

        DROP = 0,

        SWAP = 1,

        LSHIFT = 2,

        RSHIFT = 3,

        DUP = 35,

        OVER = 36,

        EXTRACT = 21,

        PUTBIT = 22,

        DECODE32 = 37,

        CODE32 = 38,

        TO_BIT = 9,

        FIRST_BIT = 43,

        FLOAT_TO_LONG = 52,

        LONG_TO_FLOAT = 53,

        ADD = 7,

        FADD = 46,

        DIV = 33,

        FDIV = 49,

        MOD = 34,

        MUL = 32,

        FMUL = 48,

        SUB = 8,

        FSUB = 47,

        FPOW = 50,

        FABS = 51,

        EQ = 25,

        FEQ = 45,

        GT = 24,

        FGT = 44,

        SEL = 20,

        LOAD = 12,

        STORE = 13,

        LOAD_FB = 40,

        STORE_FB = 41,

        STACK_LOAD = 30,

        SGET = 78,

        SPUT = 79,

        MULTIDROP = 80,

        MULTIPUSH = 103,

        STACK_LOAD_LONG = 55,

        STACK_LOAD_LONG_I = 56,

        OR = 4,

        AND = 5,

        XOR = 6,

        NOT = 14,

        RTRIG = 15,

        FTRIG = 16,

        DTRIG = 29,

        RS = 27,

        SR = 28,

        CTU = 19,

        CTN = 42,

        TON = 17,

        TOF = 18,

        TP = 31,

        BLINK = 23,

        PERIOD_MASK_TIMER = 39,

        SEL_I = 54,

        PID = 65,

        SAVE_CS = 66,

        LOAD_I_EX = 69,

        SAVE_I_EX = 70,

        RLOAD = 71,

        RSAVE = 72,

        CALL = 73,

        PID_REG = 64,

        STACK_TO_STACK = 83,

        RETURN_FROM_FUNC = 84,

        RETURN_FROM_FB = 85,

        /// <summary>
        /// Names of the older relay generation (021's compiler), read from how that compiler uses them
        /// (not from a device document): IF keeps the network result for the next action, LD turns it
        /// into a bit, END drops it; TPS, PULSE and CTD taken as TP, BLINK and CTU.
        /// </summary>
        IF = DUP,

        LD = TO_BIT,

        END = DROP,

        TPS = TP,

        PULSE = BLINK,

        CTD = CTU,

        // Other names of the codes above, as the compiler (010) writes them.
        CONSTANT = STACK_LOAD,
        READ_FB = LOAD_FB,
        RLoad = RLOAD,
        Tp = TP,
        PIDREG = PID_REG,
        STACKTOSTACK = STACK_TO_STACK,

        // Codes the compiler (010) uses that have no value here: numbered after the existing ones, so
        // they are this program's placeholders, not the device's codes.
        F_OUT = 104, CTUD, NOP, RETURN, GOTO, IF_JUMP,
        CMP_JUMP_EQ, CMP_JUMP_NE, CMP_JUMP_LT, CMP_JUMP_LE, CMP_JUMP_GT, CMP_JUMP_GE,
        POP, CMP, NE, LT, LE, GE, FTOI, ITOF, NEG, INC, DEC, RESET,
        PidValve, BigToLittleWord, Clean, SaveToVariableByOffset
    }
}
