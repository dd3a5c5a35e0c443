/*
 * Stores a list of Section objects and writes it to, or reads it back from, XML through
 * XmlSerializer, optionally told about extra types. The file methods open a file and hand the
 * stream to the matching stream method, rewrapping common file errors as InvalidOperationException
 * so callers can catch one exception type. Loading replaces the held list with a new one, and only
 * loading is guarded by the instance lock.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalmenex.General
{
    /// <summary>
    ///     Класс, управляющий сохранением и загрузкой сообщений.
    /// </summary>
    [System.Serializable()]
    public sealed class SerializationManager
    {
        #region Private fields
        /// <summary>
        /// Stays null with the parameterless constructor; otherwise it is given to every serializer
        /// this instance builds, so types beyond Section can be written and read.
        /// </summary>
        private System.Type[] extraTypes;
        /// <summary>
        /// Starts empty, so saving a new manager writes an empty list rather than failing.
        /// </summary>
        private List<Section> sections = new List<Section>();
        private readonly object lockStream = new object();
        #endregion

        #region Public properties
        /// <summary>
        /// Сообщения
        /// </summary>
        public List<Section> Sections
        {
            set
            {
                // Keeps the caller's list itself, so later changes the caller makes to it are what
                // the next save writes.
                this.sections = value;
            }
            get
            {
                return sections;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор класса <see cref="SerializationManager">SerializationManager</see>
        /// </summary>
        public SerializationManager()
        {
        }

        /// <summary>
        ///  Конструктор класса <see cref="SerializationManager">SerializationManager</see>
        /// </summary>
        /// <param name="extraTypes">
        /// Дополнительные типы, используемые при сериализации
        /// </param>
        public SerializationManager(System.Type[] extraTypes)
        {
            this.extraTypes = extraTypes;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Сохранение в файл.
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        public void SaveToFile(string fileName)
        {
            try
            {
                // File.Create overwrites any existing file, so a save replaces the file's whole
                // contents.
                using (Stream stream = File.Create(fileName))
                {
                    SaveToStream(stream);
                }
            }
            catch (System.ArgumentException ex)
            {
                // The original message is reused and the inner exception is kept, so the cause
                // stays visible to whoever catches it.
                throw new System.InvalidOperationException(ex.Message, ex);
            }
            catch (System.IO.IOException ex)
            {
                throw new System.InvalidOperationException(ex.Message, ex);
            }
            catch (System.UnauthorizedAccessException ex)
            {
                throw new System.InvalidOperationException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Сохранение в поток.
        /// </summary>
        /// <param name="stream">Поток</param>
        public void SaveToStream(System.IO.Stream stream)
        {
            XmlSerializer xs = extraTypes == null ? new XmlSerializer(typeof(List<Section>)) :
                new XmlSerializer(typeof(List<Section>), extraTypes);
            // Writes from the stream's current position and leaves the stream there; it does not
            // rewind.
            xs.Serialize(stream, sections);
        }

        /// <summary>
        /// Загрузка из файла.
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        public void LoadFromFile(string fileName)
        {
            try
            {
                using (Stream stream = File.OpenRead(fileName))
                {
                    LoadFromStream(stream);
                }
            }
            catch (System.ArgumentException ex)
            {
                throw new System.InvalidOperationException(ex.Message, ex);
            }
            catch (System.IO.IOException ex)
            {
                throw new System.InvalidOperationException(ex.Message, ex);
            }
            catch (System.UnauthorizedAccessException ex)
            {
                throw new System.InvalidOperationException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Осуществляет загрузку структуры данных из потока.
        /// </summary>
        /// <param name="stream">Поток.</param>
        public void LoadFromStream(System.IO.Stream stream)
        {
            lock (lockStream)
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<Section>), extraTypes);
                // Rewinds so that a stream just written by SaveToStream, which sits at its end,
                // can be read back; this needs a seekable stream.
                if (stream.Position > 0)
                {
                    stream.Position = 0;
                }
                // Swaps in the new list, so a list the caller got earlier from Sections no longer
                // reflects this instance.
                sections = xs.Deserialize(stream) as List<Section>;
            }
        }
        #endregion
    }
}
