/*
 * Snapshots the model's instance fields from a deep clone at construction, and on Dispose writes
 * those values back into the same object unless Commit ran first, rolling back uncommitted edits.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Jalmenex.General
{
    public sealed class TransactionScopeLite<T> : IDisposable where T : IDeepCloneable<T>
    {
        private readonly T _model;
        private bool _isCompleted;
        private readonly object[] _originalData;
        private readonly MemberInfo[] _fieldInfos;

        public TransactionScopeLite(T model)
        {
            _model = model;
            MemberInfo[] infos = typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            _fieldInfos = infos;
            // Reading from a clone keeps the saved values apart from later edits to objects the
            // model refers to.
            _originalData = FormatterServices.GetObjectData(model.DeepClone(), infos);
        }

        public void Commit()
        {
            _isCompleted = true;
        }

        public void Dispose()
        {
            if (_isCompleted)
            {
                return;
            }
            FormatterServices.PopulateObjectMembers(_model, _fieldInfos, _originalData);
        }
    }
}
