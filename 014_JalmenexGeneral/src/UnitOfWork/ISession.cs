/*
 * Unit-of-work session contract with rollback-action registration and Commit.
 */
using System;

namespace Jalmenex.General.UnitOfWork
{
    public interface ISession
    {
        void RegisterRollbackAction(Action rollbackAction);

        void Commit();
    }
}
