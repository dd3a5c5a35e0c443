/*
 * Keeps stored image sizes and each control's Scale in step with the visualization by handling
 * five messenger messages, which the constructor registers. Each handler first builds a flat
 * control list from all screens and collects the image hashes it needs. It then passes each hash
 * to SetImageScaleAndSize, which stores the largest width and height among the controls sharing
 * that image and rescales each of those controls. Every handler except the deserialization one
 * then clears the ROM cache. ClearSubscriptions stops further delivery.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Messages;
using CommunityToolkit.Mvvm.Messaging;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
	internal sealed class ImageChangesEventHandler
	{
		private readonly IHostProject _host;
		private readonly IImageSizeManager _imageSizeManager;
		private readonly IVisualizationRomCache _visualizationRomCache;
		private readonly IVisualizationRoot _visualizationRoot;
		private readonly IMessenger _messenger;

		public ImageChangesEventHandler(
			IHostProject host,
			IImageSizeManager imageSizeManager,
			IVisualizationRomCache visualizationRomCache,
			IVisualizationRoot visualizationRoot,
			IMessenger messenger)
		{
			_host = host;
			this._imageSizeManager = imageSizeManager;
			_visualizationRomCache = visualizationRomCache;
			_visualizationRoot = visualizationRoot;
			_messenger = messenger;

			messenger.Register<ImageChangesEventHandler, VisualizationTreeDeserializedMessage>(this, (r, m) => r.OnVisualizationTreeDeserialized(m));
			messenger.Register<ImageChangesEventHandler, ControlImageChangedMessage>(this, (r, m) => r.OnControlImageChanged(m));
			messenger.Register<ImageChangesEventHandler, ImageSizeChangedMessage>(this, (r, m) => r.OnImageResized(m));
			messenger.Register<ImageChangesEventHandler, ImageRemovedMessage>(this, (r, m) => r.OnImageRemoved(m));
			messenger.Register<ImageChangesEventHandler, ControlsAddedMessage>(this, (r, m) => r.OnControlsAdded(m));
		}

		/// <summary>
		/// Removes all five registrations at once, since each one uses this instance as the
		/// recipient.
		/// </summary>
		public void ClearSubscriptions() => this._messenger.UnregisterAll(this);

		/// <summary>
		/// After a load this only recomputes sizes and scales. It neither clears the cache nor
		/// notifies the host.
		/// </summary>
		private void OnVisualizationTreeDeserialized(VisualizationTreeDeserializedMessage message)
		{
			var controls = this.GetControlList();
			foreach (var imageHash in controls.SelectMany(GetImageHashes).Distinct())
				this.SetImageScaleAndSize(imageHash, controls);
		}

		private void OnControlImageChanged(ControlImageChangedMessage message)
		{
			// Sizes are reset before they are recomputed, so entries for hashes that no control
			// uses any more are dropped. The cache is then cleared and the host notified whether
			// or not anything changed.
			this._imageSizeManager.ResetSizes();

			var controls = this.GetControlList();
			foreach (var imageHash in controls.SelectMany(GetImageHashes).Distinct())
				this.SetImageScaleAndSize(imageHash, controls);

			this._visualizationRomCache.ClearCache();
			this._host.NotifyOnVisualizationChanges(true);
		}

		private void OnImageResized(ImageSizeChangedMessage message)
		{
			var controls = this.GetControlList();
			var control = controls.FirstOrDefault(item => item.Id == message.ControlId);
			if (control == null)
				return;

			var imageHashes = GetImageHashes(control);
			if (!imageHashes.Any())
				return;

			var hasChanges = false;
			// The compound |= always evaluates the call, so every hash of the control is processed
			// even after a change has been found.
			foreach (var imageHash in imageHashes)
				hasChanges |= this.SetImageScaleAndSize(imageHash, controls);

			if (!hasChanges)
				return;

			this._visualizationRomCache.ClearCache();
			this._host.NotifyOnVisualizationChanges(true);
		}

		private void OnImageRemoved(ImageRemovedMessage message)
		{
			var controls = GetControlList();
			var imageHashes = controls.SelectMany(GetImageHashes).Distinct().ToArray();
			// A removed hash that some control still uses gets its size recomputed from the
			// remaining users. A hash that no control uses has its stored size reset.
			foreach (var removedImageHash in message.RemovedImageHash)
			{
				if (imageHashes.Contains(removedImageHash))
					this.SetImageScaleAndSize(removedImageHash, controls);
				else
					this._imageSizeManager.ResetSizeByHash(removedImageHash);
			}

			this._visualizationRomCache.ClearCache();
		}

		private void OnControlsAdded(ControlsAddedMessage message)
		{
			var controls = this.GetControlList();
			// Only images on the added controls are recomputed, but against the full list, so
			// existing controls that share those images are rescaled too.
			var imageHashes = controls
				.Where(control => message.ControlIds.Contains(control.Id))
				.SelectMany(GetImageHashes)
				.Distinct()
				.ToArray();
			if (!imageHashes.Any())
				return;

			foreach (var imageHash in imageHashes)
				this.SetImageScaleAndSize(imageHash, controls);

			this._visualizationRomCache.ClearCache();
			this._host.NotifyOnVisualizationChanges(true);
		}

		private IControl[] GetControlList()
		{
			// Union drops screens that appear in both lists before their controls are flattened
			// into one array.
			return this._visualizationRoot.SystemScreens
				.Union(this._visualizationRoot.UserScreens)
				.SelectMany(item => item.ControlElements)
				.ToArray();
		}

		private static string[] GetImageHashes(IControl control)
		{
			// Distinct removes repeats when several image properties of one control refer to the
			// same hash.
			return control.Properties
				.OfType<IImageDataProperty>()
				.SelectMany(item => item.GetImageHashes())
				.Distinct()
				.ToArray();
		}

		/// <summary>
		/// Every caller passes a hash that at least one listed control uses, so affected is never
		/// empty, which Max requires. Example: controls of 200x100 and 400x150 sharing one image
		/// give a stored size of 400x150. Since 400 &gt; 150, each scale is that control's width
		/// over 400, so 0.5 and 1.0. When width equals height, the height branch is used. Returns
		/// true only if the stored width or height changed.
		/// </summary>
		private bool SetImageScaleAndSize(string imageHash, IControl[] controls)
		{
			var affected = controls
				.Where(control => GetImageHashes(control).Contains(imageHash))
				.ToArray();

			var width = affected
				.Select(control => control.Properties.First(prop => prop.Name == "Width"))
				.Select(prop => Convert.ToInt32(prop.Value))
				.Max();
			var height = affected
				.Select(control => control.Properties.First(prop => prop.Name == "Height"))
				.Select(prop => Convert.ToInt32(prop.Value))
				.Max();
			var isSortedByWidth = width > height;

			var oldSizeOfImage = this._imageSizeManager.GetSizeByHash(imageHash);
			var newSizeOfImage = new DomainLayer.ImageSize(width, height);
			this._imageSizeManager.SetSize(imageHash, newSizeOfImage);

			foreach (var control in affected)
			{
				var sizeProperty = isSortedByWidth
					? control.Properties.First(prop => prop.Name == "Width")
					: control.Properties.First(prop => prop.Name == "Height");
				var scaleProperty = control.Properties.First(prop => prop.Name == "Scale") as BasePropertyElement;
				var newScale = isSortedByWidth
					? Convert.ToSingle(sizeProperty.Value) / width
					: Convert.ToSingle(sizeProperty.Value) / height;

				// A Scale property that is not a BasePropertyElement is left as it is.
				scaleProperty?.SetValue(newScale, false, false);
			}

			return oldSizeOfImage.Width != newSizeOfImage.Width || oldSizeOfImage.Height != newSizeOfImage.Height;
		}
	}
}
