/*
 * Holds a title and an observable collection filled once from the given screens at construction;
 * later changes to the source sequence do not reach it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public class SimulationScreenGroup
    {
        public SimulationScreenGroup(IEnumerable<SimulationScreenViewModel> screens, string title)
        {
            Screens = new ObservableCollection<SimulationScreenViewModel>(screens);
            Title = title;
        }

        public ObservableCollection<SimulationScreenViewModel> Screens { get; }

        public string Title { get; }
    }
}
