/*
 * Gives a validator the RS-485 variables and the register range as start and count through out
 * parameters.
 */
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface INetworkVariableValidatorFacade
    {
        IEnumerable<IRs485VariableInfo> GetRs485VariableInfos ();
        void GetRegisterRange(out int startRegister, out int registerCount);
    }
}
