namespace Jalmenex.BinaryVisualizationFormat.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        /// <summary>
        /// Created lazily on first access without locking; a race can only build two equal
        /// managers, and one of them is kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null unless set, and then lookups use the current UI culture of the thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // The manager reads the embedded resources named by the full type name from this
            // assembly, so renaming the namespace or the .resx breaks every lookup.
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalmenex.BinaryVisualizationFormat.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting this changes the culture for all later lookups through this class, across
            // all threads, because the field is static.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество переменных для визуализации переполнилось.
        /// </summary>
        public static string AllowedForVisualizationVariablesCountOverflowed {
            get {
                // Each property looks up its key on every call; a missing key returns null rather
                // than throwing.
                return ResourceManager.GetString("AllowedForVisualizationVariablesCountOverflowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Modbus-регистров недостаточно.
        /// </summary>
        public static string ModbusRegistersOverflow {
            get {
                return ResourceManager.GetString("ModbusRegistersOverflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Узел не найден: {0}.
        /// </summary>
        public static string NodeNotFound {
            get {
                // The format string has one placeholder for the node name and must be used with
                // string.Format.
                return ResourceManager.GetString("NodeNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден id {0} в IDs_From_Targets.xml. Сначала сгенерируйте его.
        /// </summary>
        public static string NotFoundIDInIDsFromTargetsxml {
            get {
                // The format string has one placeholder for the id that was not found in the ids
                // file.
                return ResourceManager.GetString("NotFoundIDInIDsFromTargetsxml", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка ресурса: {0}.
        /// </summary>
        public static string ResourceError {
            get {
                return ResourceManager.GetString("ResourceError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось обновить указатели в ресурсах визуализации.
        /// </summary>
        public static string VisuResourcesUpdateFailedMessage {
            get {
                return ResourceManager.GetString("VisuResourcesUpdateFailedMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки библиотеки визуализации: {0}.
        /// </summary>
        public static string VisuzlizationLibLoadError {
            get {
                // Used both when loading a native library fails and when an export is missing,
                // with the Win32 error code as its argument.
                return ResourceManager.GetString("VisuzlizationLibLoadError", resourceCulture);
            }
        }
    }
}
