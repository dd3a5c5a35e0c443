/*
 * Describes a module (name, hardware id, input and output counts and types, parameters) and moves
 * it to and from XML with XmlSerializer. Loading from a stream rewinds it, deserialises it and
 * then calls PostLoadedFromFile on every loaded parameter; the file overloads wrap this with a
 * FileStream. Clone uses the same path, saving into a MemoryStream and loading it back. As a
 * result, NumberSlot, which is internal and XmlIgnore, comes back as zero in the clone.
 */
namespace Jalmenex.ProgrammableRelay {
    using Jalmenex.General;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using Jalmenex.ProgrammableRelay.Modus;


    /// <summary>
    /// Описание модуля
    /// </summary>
    [Serializable]
    public class ModuleDescription : IModuleDescription, ICloneable {
        private ushort hardwareId;
        private int inputCount;
        private int outputCount;
        private string name;
        private string titleInput;
        private int numberSlot;
        private string description;
        private VariableType typeInput;
        private VariableType typeOutput;
        private string titleOutput;

        /// <summary>
        /// Название синхронного выхода модуля
        /// </summary>
        public string TitleOutput
        {
            get { return titleOutput; }
            set { titleOutput = value; }
        }

        /// <summary>
        /// Тип синхронного выхода
        /// </summary>
        public VariableType TypeOutput
        {
            get { return typeOutput; }
            set { typeOutput = value; }
        }

        /// <summary>
        /// Тип синхронного входа
        /// </summary>
        public VariableType TypeInput
        {
            get { return typeInput; }
            set { typeInput = value; }
        }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get
            {
                // The stored text is used as a resource key. Null or empty is returned as is;
                // otherwise the localized string under that key is returned when one exists, else
                // the raw text.
                if (String.IsNullOrEmpty(description))
                    return description;
                string descValue = Properties.Resources.ResourceManager.GetString(description);
                return descValue ?? description;
            }
            set { description = value; } 
        }

        /// <summary>
        /// Номер слота модуля
        /// </summary>
        [XmlIgnore]
        internal int NumberSlot
        {
            get { return numberSlot; }
            set { numberSlot = value; }
        }

        public string TitleInput
        {
            get { return titleInput; }
            set { titleInput = value; }
        }

        /// <summary>
        /// Имя модуля
        /// </summary>
        public string Name { 
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Количество входных связей модуля
        /// </summary>
        public int InputCount {
            get { return inputCount; }
            set { inputCount = value; }
        }

        /// <summary>
        /// Количество выходных связей модуля 
        /// </summary>
        public int OutputCount {
            get { return outputCount; }
            set { outputCount = value; } 
        }


        /// <summary>
        /// Hardware id модуля
        /// </summary>
        public ushort HardwareId {
            get { return hardwareId; }
            set { hardwareId = value; }
        }

        /// <summary>
        /// A public field so that XmlSerializer reads and writes the parameter list.
        /// GetListParametersIni returns a new list over the same items, so adding to that list
        /// leaves this field unchanged.
        /// </summary>
        public List<ParameterInfo> listParametersIni = new List<ParameterInfo>();
        public ModuleDescription() { }

        public static ModuleDescription LoadDescription(Stream stream) {
            // Reading and setting Position needs a seekable stream; deserialisation always starts
            // from the beginning.
            if (stream.Position != 0)
                stream.Position = 0;

            XmlSerializer serializer = new XmlSerializer(typeof (ModuleDescription));
            ModuleDescription objectFromStream = (ModuleDescription) serializer.Deserialize(stream);
            // Each parameter gets PostLoadedFromFile only after the whole object has been
            // deserialised.
            objectFromStream.listParametersIni.ForEach(item => item.PostLoadedFromFile());

            return objectFromStream;
        }

        /// <summary>
        ///  Загружает из файла описание устройства.
        /// </summary>
        public static ModuleDescription LoadDescription(string descriptionFile) {
            ModuleDescription description = null;
            using (Stream stream = new FileStream(descriptionFile, FileMode.Open, FileAccess.Read))
                description = LoadDescription(stream);

            return description;
        }

        /// <summary>
        /// Сохранает описание устройства в файл.
        /// </summary>
        public void SaveDescription(string fileName) {
            // FileMode.Create overwrites an existing file.
            using (Stream stream = new FileStream(fileName, FileMode.Create))
                SaveDescription(stream);
        }

        public void SaveDescription(Stream stream) {
            XmlSerializer serializer = new XmlSerializer(typeof (ModuleDescription));
            serializer.Serialize(stream, this);
        }

        public List<IParameterInfoEx> GetListParametersIni() {
            return listParametersIni.ConvertAll<IParameterInfoEx>(item => item);
        }

        public override string ToString() {
            // Returns null when no name has been set.
            return Name;
        }

        #region ICloneable Members

        public object Clone() {
            ModuleDescription clone = null;
            using (MemoryStream memoryStream = new MemoryStream()) {
                SaveDescription(memoryStream);
                memoryStream.Position = 0;
                clone = LoadDescription(memoryStream);
            }
            return clone;
        }

        #endregion
    }
}
