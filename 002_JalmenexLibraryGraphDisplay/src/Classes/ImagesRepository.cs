/*
 * Holds a replaceable list of ImageInfo together with the display descriptor given at
 * construction. GetImage returns the first image whose Id equals the given Guid, or null when none
 * matches. A later image with the same Id is never returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
	[Serializable]
    public class ImagesRepository
    {
        #region Fields
        private readonly IDisplayDescriptor _targetDisplayDescriptor;
        private List<ImageInfo> _images;
		#endregion

		#region Properties
	    public List<ImageInfo> Images
	    {
		    get { return _images; }
		    set { _images = value; }
	    }
		#endregion

		#region Methods
		public ImagesRepository(IDisplayDescriptor displayDescriptor)
        {
            _targetDisplayDescriptor = displayDescriptor;
			_images = new List<ImageInfo>();
        }

        public ImageInfo GetImage(Guid id)
        {
            return Images.FirstOrDefault(img => img.Id == id);
        }

	    public IDisplayDescriptor GetDisplayDescriptor()
	    {
		    return _targetDisplayDescriptor;
	    }
	    #endregion
    }
}
