using System;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using CommunityToolkit.Mvvm.Messaging;
using Point = Jalmenex.LibraryGraphDisplay.DomainLayer.Point;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.General;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels
{
    /// <summary>
    /// Линия
    /// </summary>
    public class LineViewModel : VisualControlViewModel
    {
        private readonly LineEditorPresenter _presenter;
        /// <summary>
        /// Тип линии
        /// </summary>
        protected readonly BasePropertyElement LineTypeProperty;
        /// <summary>
        /// Толщина линии 
        /// </summary>
        protected readonly BasePropertyElement LineThicknessProperty;
        /// <summary>
        /// Цвет линии
        /// </summary>
        protected readonly BasePropertyElement ColorProperty;
        /// <summary>
        /// Высота линии
        /// </summary>
        protected readonly BasePropertyElement HeightProperty;
        /// <summary>
        /// Наименование линии
        /// </summary>
        protected readonly BasePropertyElement NameProperty;
        /// <summary>
        /// Координаты точек линии
        /// </summary>
        protected readonly PropertyPointsCoordinates PointCollectionProperty;
        /// <summary>
        /// Tolerance for comparing the height with MinHeight.
        /// </summary>
        private const double Precision = 0.0001;
        private const int StraightLinePointsCount = 2;
        private const int DefaultThickness = 1;
        /// <summary>
        /// A new straight line is 100 units long to the right of the element origin.
        /// </summary>
        private const double OffsetStraightLineX2 = 100d;
        /// <summary>
        /// A broken line is built as a step: right 30, down 30, right 30 from the first point.
        /// </summary>
        private const double OffsetBrokenLineX2 = 30d;
        private const double OffsetBrokenLineY3 = 30d;
        private const double OffsetBrokenLineX4 = 30d;

        /// <summary>
        /// Коллекция точек линии
        /// </summary>
        public PointCollection LinePoints => _presenter.RelativePoints;
        /// <summary>
        /// События количества точек линии
        /// </summary>
        public event EventHandler PointCountChanged;
        /// <summary>
        /// Событие восстановления положения опорных точек
        /// </summary>
        public event EventHandler PointPositionRestored;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="model">Модель линии</param>
        /// <param name="presenter">Презентер линии</param>
        /// <param name="themeManager">Менеджер стилей</param>
        public LineViewModel(VisualControlModel model, LineEditorPresenter presenter,
            IReadOnlyThemeManager themeManager) : base(model, themeManager)
        {
            // Margins are set before the height handler is subscribed, since the handler picks one
            // of them.
            DefaultMargin = new Thickness(0d);
            HorizontalThinLineMargin = new Thickness(0d, 0.5, 0d, 0d);
            // A new line starts horizontal and one unit high, so the half-unit top margin applies.
            Margin = HorizontalThinLineMargin;

            _presenter = presenter;
            // Line type, name, height and point coordinates are required; thickness and color fall
            // back to defaults when missing.
            LineTypeProperty = model.GetProperty(nameof(LineType)) ?? throw new InvalidOperationException();
            LineTypeProperty.ValueChanged += OnLineTypePropertyValueChanged;

            LineThicknessProperty = model.GetProperty(nameof(LineThickness));
            ColorProperty = model.GetProperty(nameof(Color));
            NameProperty = model.GetProperty("Name") ?? throw new InvalidOperationException();

            HeightProperty = model.GetProperty(nameof(Height)) ?? throw new InvalidOperationException();
            HeightProperty.ValueChanged += OnHeightValueChanged;

            PointCollectionProperty = model.GetProperty("PointsCoordinates") as PropertyPointsCoordinates ??
                               throw new InvalidOperationException();

            PointCollectionProperty.PointCollectionRestored += OnPointCollectionRestored;
            // Если массив координат пуст, то сгенерировать координаты точек горизонтальной линии
            if (PointCollectionProperty.Points.Count > 0) return;
            // Only a line with no stored points gets default points and a default name; loaded
            // lines keep theirs.
            _presenter.AddPoints(new[]
            {
                new Point(model.CoordinateX, model.CoordinateY),
                new Point(model.CoordinateX + OffsetStraightLineX2, model.CoordinateY)
            });
            ChangeNameIfDefault();
        }

        private void OnHeightValueChanged(object sender, PropertyValueEventArgs e)
        {
            // The half-unit top margin applies only while the height equals MinHeight within
            // Precision.
            Margin = Math.Abs(Height - MinHeight) < Precision ? HorizontalThinLineMargin : DefaultMargin;
        }

        /// <summary>
        /// Изменить наименование линии на значение из аннотации
        /// </summary>
        private void ChangeNameIfDefault()
        {
            // Only a name still at its default is replaced, so user names survive creation. The
            // test uses reference inequality on object.
            if (NameProperty.Value != NameProperty.DefaultValue)
            {
                return;
            }

            var lineType = (LineType)LineTypeProperty.Value;
            NameProperty.SetValue(lineType.ToDisplayName(), updateConnectedConstantValues: true, isAffectingDefaultCondition: true);
        }

        /// <summary>
        /// Событие в случае восстановления значений опорных точек
        /// </summary>
        private void OnPointCollectionRestored(object sender, EventArgs e)
        {
            // Reapplies the restored coordinates of the stored point through the presenter so its
            // relative points are recomputed.
            var pointIndex = PointCollectionProperty.StorredPointIndex;
            _presenter.UpdatePointAbsoluteCoordinates(pointIndex, _presenter.AbsolutePoints[pointIndex].X,
                _presenter.AbsolutePoints[pointIndex].Y);
            PointPositionRestored?.Invoke(sender, e);

            // Уведомить элемент, что значение свойства absolutePointCoordinatesCollection
            // было изменено и обновить отображение
            Messenger.Send(new NestedPropertyChanged(false));
        }

        /// <summary>
        /// Изменить координаты точки (<paramref name="pointIndex"/>) линии
        /// </summary>
        /// <param name="deltaX">Относительная координата Х</param>
        /// <param name="deltaY">Относительная координата Y</param>
        /// <param name="pointIndex">Порядковый номер точки</param>
        public void ChangePointCoordinates(double deltaX, double deltaY, int pointIndex)
        {
            // Если <paramref name="pointIndex"/> за приелами коллекции, то выйти из метода 
            if (pointIndex < 0 || pointIndex >= _presenter.AbsolutePoints.Count) return;

            // Clamps to 0..max and rounds only in-range values. E.g. 10.6 with max 800 gives 11;
            // 900 gives 800; -5 gives 0.
            double ValidateValue(double value, double maxValue) =>
                value > maxValue ? maxValue : value < 0 ? 0 : Math.Round(value);

            // Indexes are checked above, so AbsolutePoints[pointIndex] is valid here.
            _presenter.UpdatePointAbsoluteCoordinates(pointIndex,
                ValidateValue(_presenter.AbsolutePoints[pointIndex].X + deltaX, ScreenWidth),
                ValidateValue(_presenter.AbsolutePoints[pointIndex].Y + deltaY, ScreenHeight)
            );
        }

        /// <summary>
        /// Событие в случае изменения типа линии
        /// </summary>
        private void OnLineTypePropertyValueChanged(object? sender, PropertyValueEventArgs e)
        {
            var lineType = (LineType)LineTypeProperty.Value;

            // Other line types leave the points unchanged but still rename the line.
            switch (lineType)
            {
                case LineType.Straight:
                    MakeLineStraight();
                    break;
                case LineType.Broken:
                    MakeLineBroken();
                    break;
            }

            // Unlike creation, a type change renames the line even if the user gave it a name.
            NameProperty.SetValue(lineType.ToDisplayName(), updateConnectedConstantValues: true, isAffectingDefaultCondition: true);
            OnPropertyChanged();
            // Raised after the points change so listeners can rebuild handles for the new count.
            PointCountChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Сделать линию прямой
        /// </summary>
        private void MakeLineStraight()
        {
            // Если точек ровно две, то выход из метода
            if (LinePoints.Count == StraightLinePointsCount) return;

            // Удалить все точки начиная с третейго элемента
            while (LinePoints.Count > StraightLinePointsCount)
                _presenter.RemovePointAt(StraightLinePointsCount);

            // Point 2 is placed 100 units right of point 1 on the same Y, clamped to the screen
            // width.
            ChangeSecondPoint(OffsetStraightLineX2);
        }

        /// <summary>
        /// Изменить координаты второй точки
        /// </summary>
        private void ChangeSecondPoint(double offsetX2)
        {
            // Only the X is clamped to ScreenWidth; e.g. X 750 plus 100 on an 800-wide screen
            // gives 800.
            var newXPoint =
                _presenter.AbsolutePoints[0].X + offsetX2 <= ScreenWidth
                    ? _presenter.AbsolutePoints[0].X + offsetX2
                    : ScreenWidth;

            // Обновить координаты только второй точки ломаной линии
            _presenter.UpdatePointAbsoluteCoordinates(1, newXPoint, _presenter.AbsolutePoints[0].Y);
        }

        /// <summary>
        /// Сделать линию ломаной
        /// </summary>
        private void MakeLineBroken()
        {
            // Если точек больше или равно трем, то выход из метода
            if (LinePoints.Count >= 3) return;

            // Изменить координаты второй точки
            ChangeSecondPoint(OffsetBrokenLineX2);

            // Сгенерировать координаты 3 и 4 точки ломаной линии
            var newYPoint =
                _presenter.AbsolutePoints[1].Y + OffsetBrokenLineY3 <= ScreenHeight
                    ? _presenter.AbsolutePoints[1].Y + OffsetBrokenLineY3
                    : ScreenHeight;

            // Point 3 lies below point 2, and point 4 lies to the right of point 3; with point 1
            // at (10,10): (40,10), (40,40), (70,40).
            _presenter.AddPoint(new Point(_presenter.AbsolutePoints[1].X, newYPoint));

            var newXPointNext =
                _presenter.AbsolutePoints[2].X + OffsetBrokenLineX4 <= ScreenWidth
                    ? _presenter.AbsolutePoints[2].X + OffsetBrokenLineX4
                    : ScreenWidth;

            _presenter.AddPoint(new Point(newXPointNext,
                _presenter.AbsolutePoints[2].Y));
        }

        /// <summary>
        /// Минимальное значение высоты линии (всегда 1 пиксель)
        /// </summary>
        public override double MinHeight => 1d;

        /// <summary>
        /// Маргин линии по умолчанию
        /// </summary>
        public Thickness DefaultMargin { get; init; }

        /// <summary>
        /// Маргин для горизонтальной линии толщиной 1 пиксель
        /// </summary>
        public Thickness HorizontalThinLineMargin { get; init; }

        /// <summary>
        /// Маргин
        /// </summary>
        public Thickness Margin { get; set; }

        /// <summary>
        /// Толщина линии
        /// </summary>
        public int LineThickness
            => LineThicknessProperty == null ? DefaultThickness : Convert.ToInt32(LineThicknessProperty.Value);

        /// <summary>
        /// Цвет линии
        /// </summary>
        public Color LineColor =>
            ColorProperty == null ? _themeManager.CurrentTheme.ControlBorderColor : ((long)ColorProperty.Value).ToMediaColor();

        /// <summary>
        /// Подписаться на событие изменения координат
        /// </summary>
        public void SubscribeOnPointCoordinatesChanged(EventHandler callback) =>
            _presenter.PointCoordinatesChanged+= callback;

        /// <summary>
        /// Отписаться от события изменения координат
        /// </summary>
        public void UnsubscribeOnPointCoordinatesChanged(EventHandler callback) =>
            _presenter.PointCoordinatesChanged -= callback;

        #region Point changes
        /// <summary>
        /// Нотифицировать о начале перемещения <paramref name="pointIndex"/> точки
        /// </summary>
        /// <param name="pointIndex">Порядковый номер точки</param>
        public void NotifyPointPositionChangingStarted(int pointIndex)
        {
            PointCollectionProperty.StorePointState(pointIndex);
        }


        /// <summary>
        /// Нотифицировать о завершении перемещения точки
        /// </summary>
        public void NotifyPointPositionChangingFinished()
        {
            PointCollectionProperty?.NotifyNestedPropertyChanged();
            Messenger.Send(new NestedPropertyChanged(false));
        }
        #endregion

        /// <summary>
        /// Cleanup and deactivation share one unsubscribe path.
        /// </summary>
        public override void Cleanup() => OnDeactivated();

        protected override void OnDeactivated()
        {
            LineTypeProperty.ValueChanged -= OnLineTypePropertyValueChanged;
            PointCollectionProperty.PointCollectionRestored -= OnPointCollectionRestored;
            HeightProperty.ValueChanged -= OnHeightValueChanged;

            // Presenter subscriptions are cleared before base deactivation.
            _presenter.ClearSubscriptions();

            base.OnDeactivated();
        }
    }
}
