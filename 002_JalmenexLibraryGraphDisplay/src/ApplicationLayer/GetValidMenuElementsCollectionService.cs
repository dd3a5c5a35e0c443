/*
 * Revalidates the screen transitions and variables of a menu's elements against the current
 * project state. One entry point runs when a control is created and re-anchors transitions to the
 * screen that holds the control. The other runs when the collection changes and only drops
 * transitions whose target screen no longer exists. Both re-resolve each element's variable
 * through the variable selector. Helpers raise a shared flag by reference, and a new collection is
 * built only if that flag is set; otherwise the original instance is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;


namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class GetValidMenuElementsCollectionService
    {
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IVariableSelector _variableSelector;


        public GetValidMenuElementsCollectionService(IVisualizationRoot visualizationRoot, 
            IVariableSelector variableSelector)
        {
            _visualizationRoot = visualizationRoot;
            _variableSelector = variableSelector;
        }


        public MenuElementsCollection GetValidCollectionOnControlCreation(MenuElementsCollection menuElementsCollection, 
            System.Guid controlId)
        {
            var isCollectionModified = false;
            // The screen holding the control must exist; if none is found, an
            // InvalidOperationException is thrown.
            var currentScreen = _visualizationRoot.GetScreenWithControl(controlId)?.ScreenModel
                ?? throw new System.InvalidOperationException();

            var validMenuControlElementsCollection = new List<MenuControlElement>(
                menuElementsCollection.Elements.Count());
            // The query is lazy and the lambdas set the captured local flag, so AddRange must
            // finish enumerating before the flag is read. For each element, the transition is
            // checked before the variable.
            validMenuControlElementsCollection.AddRange(menuElementsCollection
                .Elements
                .Select(element => new
                {
                    element,
                    transition = GetValidScreenTransition(element, currentScreen, ref isCollectionModified)
                })
                .Select(action => new
                {
                    action,
                    variable = GetValidVariable(action.element, ref isCollectionModified)
                })
                .Select(a => new MenuControlElement(a.action.element.Text, a.action.transition, a.variable))
            );

            if (isCollectionModified)
            {
                return new MenuElementsCollection(validMenuControlElementsCollection.ToArray());
            }

            // Nothing changed, so the caller receives the same instance, not a copy.
            return menuElementsCollection;
        }

        public MenuElementsCollection GetValidCollectionOnCollectionChange(MenuElementsCollection menuElementsCollection)
        {
            var isCollectionModified = false;

            var validMenuControlElementsCollection = new List<MenuControlElement>(
                menuElementsCollection.Elements.Count());
            validMenuControlElementsCollection.AddRange(menuElementsCollection
                .Elements
                .Select(element => new
                {
                    element,
                    transition = GetOnExistedScreenTransition(element, ref isCollectionModified)
                })
                .Select(action => new
                {
                    action,
                    variable = GetValidVariable(action.element, ref isCollectionModified)
                })
                .Select(a => new MenuControlElement(a.action.element.Text, a.action.transition, a.variable))
            );

            if (isCollectionModified)
            {
                return new MenuElementsCollection(validMenuControlElementsCollection.ToArray());
            }

            return menuElementsCollection;
        }

        private DeviceActionWithScreenTransition GetOnExistedScreenTransition(MenuControlElement element, 
            ref bool isCollectionModified)
        {
            // A missing transition stays missing and does not count as a change.
            if (element.Transition == null)
            {
                return null;
            }

            if (IsProjectWithoutTargetScreen(element))
            {
                isCollectionModified = true;
                return null;
            }

            return element.Transition;
        }

        private bool IsProjectWithoutTargetScreen(MenuControlElement element)
        {
            // True when no screen has the target id, including when the project has no screens at
            // all.
            return _visualizationRoot.UserScreens.All(item => item.Id != element.Transition.TargetId);
        }

        private DeviceActionWithScreenTransition GetValidScreenTransition(MenuControlElement element, 
            IUserGraphicScreen currentScreen, ref bool isCollectionModified)
        {
            if (element.Transition == null)
            {
                return null;
            }

            // Checks run in order and the first match wins. A target with the current screen's
            // name is dropped. A target whose name now belongs to a screen with another id is
            // repointed to the first screen with that name. A target id absent from the project is
            // dropped. A transition whose source is another screen is rebuilt with the same target
            // from the current screen. Otherwise the transition is kept as is.
            DeviceActionWithScreenTransition newTransition = null;
            // The source is later compared with the current screen by reference, since both are
            // interface-typed.
            var source = element.Transition.Source;
            if (IsTargetScreenNameEqualToCurrentScreenName(element, currentScreen))
            {
                isCollectionModified = true;
            }
            else if (IsProjectWithSameTargetScreenNameAndDifferentId(element))
            {
                newTransition = new DeviceActionWithScreenTransition(
                    _visualizationRoot.UserScreens.First(item => item.FullName == element.Transition.Target.FullName).Id,
                    currentScreen.Id, _visualizationRoot);
                isCollectionModified = true;
            }
            else if (IsProjectWithoutTransitionScreens(element))
            {
                isCollectionModified = true;
            }
            else if (source != currentScreen)
            {
                newTransition = new DeviceActionWithScreenTransition(element.Transition.TargetId, 
                    currentScreen.Id, _visualizationRoot);
                isCollectionModified = true;
            }
            else
            {
                newTransition = element.Transition;
            }

            return newTransition;
        }

        private bool IsTargetScreenNameEqualToCurrentScreenName(MenuControlElement element,
            IUserGraphicScreen currentScreen)
        {
            return element.Transition.Target.FullName == currentScreen.FullName;
        }

        private bool IsProjectWithSameTargetScreenNameAndDifferentId(MenuControlElement element)
        {
            return _visualizationRoot.UserScreens.Any(item => 
                item.Id != element.Transition.Target.Id && item.FullName == element.Transition.Target.FullName);
        }
        
        private bool IsProjectWithoutTransitionScreens(MenuControlElement element)
        {
            return IsProjectWithoutTargetScreen(element);
        }

        private IVariable GetValidVariable(MenuControlElement element, ref bool isCollectionModified)
        {
            if (element.Variable == null)
            {
                return null;
            }

            var variable = _variableSelector.GetVariableById(element.Variable.Id);
            // If the variable is not found, is marked empty, or has a different type than the
            // stored one, it is cleared and the change is recorded.
            if (variable == null || variable.IsEmpty || IsDifferentVariablesType(element.Variable, variable))
            {
                isCollectionModified = true;

                return null;
            }
            
            if (IsSameVariable(element.Variable, variable))
            {
                return element.Variable;
            }

            // Same id and type but a different name, so the selector's current instance replaces
            // the stored one; e.g. a variable renamed from A to B keeps its binding under the new
            // name.
            isCollectionModified = true;

            return variable;
        }

        private static bool IsSameVariable(IVariable variable1, IVariable variable2)
        {
            // The lookup is by id and type mismatches are rejected earlier, so here the name
            // comparison decides the result.
            return variable1.Id == variable2.Id
                && variable1.Name == variable2.Name
                && variable1.Type == variable2.Type;
        }

        private static bool IsDifferentVariablesType(IVariable variable1, IVariable variable2)
        {
            return variable1.Type != variable2.Type;
        }
    }
}
