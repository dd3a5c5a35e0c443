/*
 * Opens a screen in the simple editor, creating the editor view once per screen and reusing it
 * while it lives.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalmenex.Visualization
{
	/// <summary>
	/// Представляет прокси, открывающий Экран в простом редакторе.
	/// </summary>
	internal sealed class SimpleEditorScreenProxy : EditorScreenViewBaseProxy
	{
		internal override void EditScreen(ScreenDevice screen, IVisualizationFacade visualFacade)
		{
			IEditorScreenView editorView = screen.Container;
			if (editorView == null)
			{
				editorView = new SimpleEditorScreenView(screen, visualFacade) { Dock = DockStyle.Fill };
				screen.Container = editorView;
				editorView.Initialize();
				// When the view is disposed, the screen's Container is cleared, so the next
				// EditScreen builds a fresh view.
				Managers.DisposedComponent.Register((IComponent)editorView, () => screen.Container = null);
			}

			visualFacade.Host.OnAddingContainer((Control)editorView, String.Format(Properties.Resources.String83, screen.Title));
		}
	}
}
