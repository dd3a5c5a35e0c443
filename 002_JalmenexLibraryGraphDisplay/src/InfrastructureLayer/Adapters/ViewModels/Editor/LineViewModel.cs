using System;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.GraphicInterfaces;
using Jalmenex.General;
using Point = Jalmenex.LibraryGraphDisplay.DomainLayer.Point;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    /// Predstavlja viewmodel za <see cref="LineControl"/> koja se koristi u Editoru.
    /// </summary>
    public class LineViewModel : VisualControlViewModel
    {
        private readonly LineEditorPresenter _presenter;
        
        protected readonly BasePropertyElement NameProperty;
        protected readonly BasePropertyElement ColorProperty;
        protected readonly BasePropertyElement HeightProperty;
        protected readonly BasePropertyElement LineTypeProperty;
        protected readonly BasePropertyElement LineThicknessProperty;
        private protected readonly PropertyPointsCoordinates PointCollectionProperty;

        /// <summary>
        /// Tolerance for comparing heights stored as doubles, since exact equality is unreliable.
        /// </summary>
        private const double Precision = 0.0001;
        private const int StraightLinePointsCount = 2; 
        /// <summary>
        /// A new or straightened line gets its second point 100 units right of the first, e.g.
        /// first at (40, 10) gives (140, 10).
        /// </summary>
        private const double OffsetStraightLineX2 = 100;
        
        /// <summary>
        /// A broken line is built as a step: 30 right, 30 down, then 30 right again from the first
        /// point.
        /// </summary>
        private const double OffsetBrokenLineX2 = 30;
        private const double OffsetBrokenLineY3 = 30;
        private const double OffsetBrokenLineX4 = 30; 

        public PointCollection LinePoints => _presenter.RelativePoints;
        
        /// <summary>
        /// Predstavlja događaj koji nastaje kada se promeni broj poena linije.
        /// </summary>
        public event EventHandler PointCountChanged;
        
        /// <summary>
        ///  Predstavlja događaj koji se pokreće kada pozicija poena, koji je bio selektovan pre nego što se povećala nestovana
        ///  vrednost poena, je restorovana.
        /// </summary>
        public event EventHandler PointPositionRestored;
        
        public LineViewModel(VisualControlModel model, LineEditorPresenter presenter, IReadOnlyThemeManager themeManager)
            : base(model, themeManager)
        {
            NameProperty = GetProperty("Name");
            ColorProperty = GetProperty("Color");
            HeightProperty = GetProperty("Height");
            LineTypeProperty = GetProperty("LineType");
            LineThicknessProperty = GetProperty("LineThickness");
            PointCollectionProperty = model.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");

            // Margins are set before the property handlers are attached, so the thin-line margin
            // is the start value.
            DefaultMargin = new Thickness(0);
            HorizontalThinLineMargin = new Thickness(0,0.5,0,0);
            Margin = HorizontalThinLineMargin;
            
            _presenter = presenter;
            
            LineTypeProperty.ValueChanged += OnLineTypePropertyValueChanged;
            HeightProperty.ValueChanged += OnHeightValueChanged;
            PointCollectionProperty.PointCollectionRestored += OnPointCollectionRestored;
            
            // A line loaded with points keeps them; only a new line gets its two default points
            // and a type-based name.
            if (PointCollectionProperty.Points.Count > 0)
                return;
            
            _presenter.AddPoints(new[] { new Point(model.CoordinateX, model.CoordinateY), new Point(model.CoordinateX + OffsetStraightLineX2, model.CoordinateY) });
            ChangeNameIfDefault();
        }


        /// <summary>
        ///     Događaj koji nastaje u slučaju kada se promeni Visina kontrole.
        /// </summary>
        /// <remarks>
        ///     Ukoliko je visina jednak minimalnoj visini-debljina linije, kontrolu je potrebno pomeriti za trenutni <see cref="Margin"/>.
        /// </remarks>
        /// <param name="sender">Vrednost je null.</param>
        /// <param name="e">Sadrži informacije o izmenjenoj vrednosti property-ja.</param>
        private void OnHeightValueChanged(object? sender, PropertyValueEventArgs e) {
            // When the height is the minimum of 1, within 0.0001, the thin-line margin shifts the
            // control down by half a unit; any other height uses the zero margin.
            Margin = Math.Abs(Height - MinHeight) < Precision ? HorizontalThinLineMargin : DefaultMargin;
        }

        /// <summary>
        ///     Metoda koja menja naziv kontrole na naziv koji se poklapa sa tipom linije.
        /// </summary>
        private void ChangeNameIfDefault()
        {
            // This is a reference comparison of objects, so a boxed value equal to the default but
            // not the same instance counts as changed.
            if (NameProperty.Value != NameProperty.DefaultValue)
                return;

            var lineType = (LineType)LineTypeProperty.Value;
            NameProperty.SetValue(lineType.ToDisplayName(), true, true);
        }

        /// <summary>
        ///     Metoda koja nastaje kada se promeni kolekcija tačaka, na prvobitnu.
        /// </summary>
        /// <param name="sender">Vrednost je null.</param>
        /// <param name="e">Vrednost je null</param>
        private void OnPointCollectionRestored(object? sender, EventArgs e)
        {
            var pointIndex = PointCollectionProperty.StorredPointIndex;
            
            // Writes the restored point's current coordinates back through the presenter so its
            // relative points are recomputed.
            _presenter.UpdatePointAbsoluteCoordinates(pointIndex, _presenter.AbsolutePoints[pointIndex].X, _presenter.AbsolutePoints[pointIndex].Y);

            PointPositionRestored?.Invoke(sender, e);
            Messenger.Send(new NestedPropertyChanged(false));
        }

        /// <summary>
        /// Metoda koja pomera pointer u zavisnosti od <paramref name="deltaX"/> i <paramref name="deltaY"/>
        /// </summary>
        /// <param name="deltaX">Vrednost za koju će se pointer premestiti po x osi.</param>
        /// <param name="deltaY">Vrednost za koju će se pointer premestiti po y osi.</param>
        /// <param name="pointIndex">Indeks poena koji je potrebno pomeriti.</param>
        public void ChangePointCoordinates(double deltaX, double deltaY, int pointIndex)
        {
            // An index outside the points list is silently ignored.
            if(pointIndex < 0 || pointIndex >= _presenter.AbsolutePoints.Count)
                return;
            
            _presenter.UpdatePointAbsoluteCoordinates(pointIndex,
                ValidateCoordinateValue(_presenter.AbsolutePoints[pointIndex].X + deltaX, ScreenWidth), 
                ValidateCoordinateValue(_presenter.AbsolutePoints[pointIndex].Y + deltaY, ScreenHeight));
        }

        /// <summary>
        ///     Ograničava vrednost koordinate na opseg od nule do <paramref name="maxValue"/> i zaokružuje je.
        /// </summary>
        /// <param name="value">Vrednost koordinate.</param>
        /// <param name="maxValue">Maksimalna dozvoljena vrednost koordinate.</param>
        private static double ValidateCoordinateValue(double value, double maxValue)
        {
            // Clamps to [0, maxValue]; only values inside the range are rounded, e.g. 12.6 becomes
            // 13, 900 with a width of 800 becomes 800.
            if (value > maxValue)
                return maxValue;

            if (value < 0)
                return 0;

            return Math.Round(value);
        }

        /// <summary>
        /// Metoda koja se poziva u slučaju promene vrednosti property-ja Tip linije. Poziva se u zavisnosti od novog tipa, metodu koja menja prikaz kontrole.
        /// </summary>
        /// <param name="sender">Vrednost je null.</param>
        /// <param name="e">Sadrži informacije o izmenjenoj vrednosti property-ja.</param>
        private void OnLineTypePropertyValueChanged(object? sender, PropertyValueEventArgs e) {
            var lineType = (LineType)LineTypeProperty.Value;
            switch (lineType) {
                case LineType.Straight: MakeLineStraight(); break;
                case LineType.Broken: MakeLineBroken(); break;
            }
            
            // Unlike ChangeNameIfDefault, a type change always overwrites the name, even one set
            // by the user.
            NameProperty.SetValue(lineType.ToDisplayName(), true, true);
            // Raised under the handler's own name, so only listeners of that exact name are
            // notified.
            OnPropertyChanged(nameof(OnLineTypePropertyValueChanged));
            PointCountChanged?.Invoke(this, e);
            Messenger.Send(new PointCollectionChangedMessage());
        }

        /// <summary>
        ///     Metoda koja pretvara liniju u pravu liniju, u slučaju da linija ima tačaka više od dve, viška tačka se uklanjaju.
        /// </summary>
        /// <remarks>
        ///     Poziva <see cref="ChangeSecondPoint"/> u cilju pretvaranja linije u pravu liniju.
        /// </remarks>
        private void MakeLineStraight()
        {
            // A line already of two points keeps its shape; the second point is not reset.
            if (LinePoints.Count == StraightLinePointsCount)
                return;
            
            while (LinePoints.Count > StraightLinePointsCount)
            {
                // Removing at index 2 keeps the first two points and drops every later one.
                _presenter.RemovePointAt(2);
            }
            
            ChangeSecondPoint(OffsetStraightLineX2);
        }

        /// <summary>
        ///     Pomera, a u zavisnosti od ostvarene pozicije i menja vrednost, druge tačke linije.
        /// </summary>
        /// <param name="offsetX2">Ofset za koji se druga tačka pomera, po x osi, u odnosu na prvu tačku.</param>
        private void ChangeSecondPoint(double offsetX2)
        {
            var x2 = _presenter.AbsolutePoints[0].X + offsetX2;
            // The second point's X is capped at the screen width but not rounded, unlike dragged
            // points.
            x2 = x2 <= ScreenWidth ? x2 : ScreenWidth;
            
            _presenter.UpdatePointAbsoluteCoordinates(1, x2, _presenter.AbsolutePoints[0].Y);
        }

        /// <summary>
        ///     Pretvara liniju u <see cref="LineType.Broken"/>, a postavlja drugu tačku, na poziciju desne ivice kontrole,
        ///     u slučaju da njena vrednost premašuje <see cref="VisualControlViewModel.ScreenWidth"/>. 
        /// </summary>
        /// <remarks>
        ///     Poziva <see cref="ChangeSecondPoint"/> u cilju menjanja drugu tačke i dodavanja dve tačke u slučaju da linija sadrži manje od tri tačke.
        /// </remarks>
        private void MakeLineBroken()
        {
            // A line with more than two points already counts as broken and is left as it is.
            if (LinePoints.Count > 2)
                return;
            
            ChangeSecondPoint(OffsetBrokenLineX2);
            
            // Must run after ChangeSecondPoint, as the third point is placed below the moved
            // second point and the fourth right of the third.
            AddTwoExtraPoints();
        }
        
        private void AddTwoExtraPoints()
        {
            var y3 = _presenter.AbsolutePoints[1].Y + OffsetBrokenLineY3;
            // Y is capped at the screen height, e.g. a second point at Y 590 on a 600 high screen
            // puts the third at 600, not 620.
            y3 = y3 <= ScreenHeight ? y3 : ScreenHeight;
            _presenter.AddPoint(new Point(_presenter.AbsolutePoints[1].X, y3));
            
            var x4 = _presenter.AbsolutePoints[2].X + OffsetBrokenLineX4;
            x4 = x4 <= ScreenWidth ? x4 : ScreenWidth;
            _presenter.AddPoint(new Point(x4, _presenter.AbsolutePoints[2].Y));
        }

        #region Visible from outside

        /// <summary>
        ///     Predstavlja minimalnu visnu linije.
        /// </summary>
        public override double MinHeight => 1;

        /// <summary>
        /// Predstavlja margin koja se primenjuje na čitavu kontrolu.
        /// </summary>
        public Thickness DefaultMargin { get; init; }

        /// <summary>
        /// Predstavlja vrednost za <see cref="Margin"/> property, za specijalni slučaj kada je visina kontrole horizontalna linija.
        /// <remarks>
        ///     Ukoliko je visina horizontalne linije jednaka 1, kontrola na prikazu u Editoru ne izgleda dobro.
        /// </remarks>
        /// </summary>
        public Thickness HorizontalThinLineMargin { get; init; }
        
        /// <summary>
        /// Postavlja margin prikaza kontrole.
        /// </summary>
        public Thickness Margin { get; set; }
        
        /// <summary>
        /// Predstavlja debljinu linije.
        /// </summary>
        public int LineThickness => Convert.ToInt32(LineThicknessProperty.Value);

        /// <summary>
        /// Predstavlja boju linije kontrole koja se uzima od strane View-a.
        /// </summary>
        public Color LineColor => ColorsConverter.ToMediaColor((long)ColorProperty.Value);

        /// <summary>
        /// Zakačinje callback za <see cref="LineEditorPresenter.PointCoordinatesChanged"/>.
        /// </summary>
        /// <param name="callback">Callback koji se zakačinje.</param>
        public void SubscribeOnPointCoordinatesChanged(EventHandler callback) => _presenter.PointCoordinatesChanged += callback;
        
        /// <summary>
        /// Odvezivaje callback za <see cref="LineEditorPresenter.PointCoordinatesChanged"/>.
        /// </summary>
        /// <param name="callback">Callback koji se odvezuje.</param>
        public void UnsubscribeOnPointCoordinatesChanged(EventHandler callback) => _presenter.PointCoordinatesChanged -= callback;
        
        /// <summary>
        ///     Pokreće se u slučaju početka izmene pozicije poena kako bi se restorovala poziciija, u slučaju povećanja vrednosti property-ija.
        /// </summary>
        /// <param name="pointIndex">Index poena koji je cilj izmene vrednosti.</param>
        public void NotifyPointPositionChangingStarted(int pointIndex)
        {
            // Stores the point's state before dragging so the collection can later restore it and
            // raise PointCollectionRestored.
            PointCollectionProperty.StorePointState(pointIndex);
        }

        /// <summary>
        ///     Pokreće se u slučaju završetka izmene pozicije poena kako bi se obavestilo o izmeni ugnježdenog property-ja.
        /// </summary>
        public void NotifyPointPositionChangingFinished()
        {
            PointCollectionProperty.NotifyNestedPropertyChanged();
            Messenger.Send(new NestedPropertyChanged(false));
        }
        
        public override void UpdateModelSizes()
        {
            base.UpdateModelSizes();
            // The presenter's absolute coordinates are recalculated only after the base has
            // updated the model sizes.
            _presenter.UpdateAbsoluteCoordinates();
        }
        #endregion
        
        protected override void OnDeactivated()
        {
            LineTypeProperty.ValueChanged -= OnLineTypePropertyValueChanged;
            PointCollectionProperty.PointCollectionRestored -= OnPointCollectionRestored;
            HeightProperty.ValueChanged -= OnHeightValueChanged;

            // Each point's subscription is removed before the presenter's control-coordinate
            // subscription and base cleanup.
            foreach (Point point in _presenter.AbsolutePoints)
            {
                _presenter.UnsubscribeOnPointChanges(point);
            }
            
            _presenter.UnsubscribeOnControlCoordinatesChanges();
            
            base.OnDeactivated();
        }
    }
}
