/*
 * Root of the screen tree, titled with the ScreensGroups resource, that also carries the shared
 * CommonResources and the Guid of the start screen as settable state.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;

namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    public class RootTreeNodeModel : BaseTreeNodeModel
    {
        private CommonResources _commonResources;
        /// <summary>
        /// Guid.Empty until assigned. Nothing in this class sets it.
        /// </summary>
        private Guid _startScreenGuid;

        public RootTreeNodeModel(CommonResources commonResources)
        {
            _commonResources = commonResources;
            Text = Resources.ScreensGroups;
        }


        public CommonResources CommonResources
        {
            get => _commonResources;
            set => _commonResources = value;
        }

        public Guid StartScreenGuid
        {
            get => _startScreenGuid;
            set => _startScreenGuid = value;
        }
    }
}
