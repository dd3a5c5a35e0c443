using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels
{
    /// <summary>
    /// Предоставляет базовые свойства масштабирования представления векторного графического объекта.
    /// </summary>
    internal sealed class PreviewScaleViewModel : ObservableRecipient
    {
        private const float OriginalScale = 1;
        /// <summary>
        /// Preset zoom levels for the list; MinScale and MaxScale equal its first and last entries,
        /// so the steps stay inside the preset range.
        /// </summary>
        private static readonly float[] DefaultScales = new float[] { 0.2f, 0.4f, 0.6f, 0.8f, 1, 1.2f, 1.4f, 1.6f, 1.8f, 2, 2.5f, 3, 3.5f, 4.5f };

        private ObservableCollection<float> _scales;
        private float _scale = OriginalScale;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="PreviewScaleViewModel"/>.
        /// </summary>
        public PreviewScaleViewModel()
        {
            _scales = new ObservableCollection<float>(DefaultScales);

            // The field is decremented before the clamp, then the result goes through the setter:
            // 0.2 minus 0.1 gives 0.1, which is raised back to 0.2. Scale up mirrors this against
            // MaxScale.
            ScaleDownCommand = new RelayCommand(() => Scale = Math.Max(MinScale, _scale -= ScaleStep));
            OriginalScaleCommand = new RelayCommand(() => Scale = OriginalScale);
            ScaleUpCommand = new RelayCommand(() => Scale = Math.Min(MaxScale, _scale += ScaleStep));
        }

        /// <summary>
        /// Возвращает команду, уменьшающую масштаб.
        /// </summary>
        public ICommand ScaleDownCommand { get; }

        /// <summary>
        /// Возвращает команду установки первоначального масштаба.
        /// </summary>
        public ICommand OriginalScaleCommand { get; }

        /// <summary>
        /// Возвращает команду, увеличивающую масштаб.
        /// </summary>
        public ICommand ScaleUpCommand { get; }

        /// <summary>
        /// Возвращает минимальное значение масштаба.
        /// </summary>
        public float MinScale => 0.2f;

        /// <summary>
        /// Возвращает максимальное значение масштаба.
        /// </summary>
        public float MaxScale => 4.5f;

        /// <summary>
        /// Возвращает шаг уменьшения или увеличения масштаба с помощью <see cref="ScaleDownCommand"/>
        /// или <see cref="ScaleUpCommand"/> соответственно.
        /// </summary>
        public float ScaleStep => 0.1f;

        /// <summary>
        /// Возвращает или задает возможные значения масштаба векторного графического объекта.
        /// </summary>
        public ObservableCollection<float> Scales
        {
            get => _scales;
            private set
            {
                _scales = value;
                OnPropertyChanged(nameof(Scales));
            }
        }

        /// <summary>
        /// Возвращает или задает значение текущего масштаба схемы.
        /// </summary>
        public float Scale
        {
            get => _scale;
            set
            {
                _scale = value;

                // A value outside the presets rebuilds the list from the presets and appends it at
                // the end, unsorted. Only the latest such value is kept. The list is a new
                // instance each time, so bindings must read Scales again rather than keep the old
                // collection.
                if (!Scales.Contains(_scale))
                {
                    Scales = new ObservableCollection<float>(DefaultScales);
                    Scales.Add(value);
                }

                OnPropertyChanged(nameof(Scale));
            }
        }
    }
}
