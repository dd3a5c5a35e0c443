using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.ApplicationLayer.CopyPaste
{
    /// <summary>
    /// The transitions of pasted screens: a target among the pasted screens becomes its new copy,
    /// a target still in the project stays, any other target becomes "no screen".
    /// </summary>
    internal sealed class RestoreTransitionsService
    {
        private readonly Dictionary<Guid, ScreenDevice> _existingScreens;
        private readonly IHostContract _host;

        public RestoreTransitionsService(IEnumerable<ScreenDevice> existingScreens, IHostContract host)
        {
            _existingScreens = existingScreens.ToDictionary(item => item.UniqueId);
            _host = host;
        }

        internal IEnumerable<TransitionToScreen> Restore(IEnumerable<TransitionToScreen> transitions,
            IEnumerable<ScreenDevice> copiedScreens, Dictionary<Guid, Guid> oldScreenIdToNew)
        {
            var copied = copiedScreens.ToDictionary(item => item.UniqueId);
            return transitions.Select(transition =>
                new TransitionToScreen(Target(transition.NumberScreen.Value), transition.Condition.Value ?? _host.EmptyVariableDescriptor,
                    transition.EventType, transition.Direction)).ToList();

            object Target(object numberScreen)
            {
                if (numberScreen is not ScreenDevice screen) return numberScreen;
                if (oldScreenIdToNew.TryGetValue(screen.UniqueId, out var newId) && copied.TryGetValue(newId, out var newScreen))
                    return newScreen;
                return _existingScreens.TryGetValue(screen.UniqueId, out var existing) ? existing : ScreenDevice.Empty;
            }
        }
    }
}
