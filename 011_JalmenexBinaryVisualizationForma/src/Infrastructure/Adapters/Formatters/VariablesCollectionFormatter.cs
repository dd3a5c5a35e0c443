using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер коллекции групп переменных
    /// </summary>
    internal class VariablesCollectionFormatter:IObjectFormatter<IEnumerable<IVariable>>
    {
        /// <summary>
        /// форматтер группы переменных
        /// </summary>
        private readonly IObjectFormatter<IVariable> _formatter;

        /// <summary>
        /// получатель id типов бинарных объектов
        /// </summary>
        private readonly IVisualizationTypesRepository _idRepository;

        /// <summary>
        /// получатель уникальных id конвертированных объектов
        /// </summary>
        private readonly IIdGenerator _idGenerator;

        /// <summary>
        /// конструктор форматтера коллекции групп переменных
        /// </summary>
        /// <param name="formatter">форматтер группы переменных</param>
        /// <param name="idRepository">получатель id типов бинарных объектов</param>
        /// <param name="idGenerator">получатель уникальных id конвертированных объектов</param>
        public VariablesCollectionFormatter(IObjectFormatter<IVariable> formatter, IVisualizationTypesRepository idRepository, IIdGenerator idGenerator)
        {
            // The variable formatter, the type repository and the id generator are all required.
            _formatter = formatter ?? throw new ArgumentNullException(nameof(formatter));
            _idRepository = idRepository ?? throw new ArgumentNullException(nameof(idRepository));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        }


        /// <summary>
        /// конвертация коллекции групп переменных в бинарный формат .otp
        /// </summary>
        /// <param name="variables">конвертируемая коллекция групп переменных</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной коллекции групп переменных</returns>
        public FormatObject MakeFormattedObject(IEnumerable<IVariable> variables)
        {
            // The variables are formatted in input order. Each child takes its id from the
            // variable formatter.
            List<FormatObject> children = variables.Select(_formatter.MakeFormattedObject).ToList();
            // The collection type code is resolved by the name "VarCollection". The collection's
            // own id is drawn from the generator after all children are formatted.
            return new FormatObject(children, new List<FormatAttribute>(), _idRepository.GetObjectTypeId("VarCollection"), _idGenerator.GetNextId());
        }
    }
}
