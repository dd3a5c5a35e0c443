/*
 * Lays out a horizontal row of grid cells, draws their dashed outline and places a menu button
 * just right of the last cell. The button's context menu asks the owning drawing document to
 * insert a line (with a false or true flag) or to remove this line. Translate moves the button
 * together with the cells. OnRemoved deletes the button and every SymbolsElement lying within the
 * cells' bounds. The constructor fills the cells before calling Initialize, because Initialize
 * positions the button from the last cell.
 */
#region Using

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using System;
using System.Collections.Generic;

using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.Diagram.Batches;
using Nevron.Filters;

using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.Properties;
#endregion Using

namespace Jalmenex.Visualization
{
	sealed class LineGrid : BaseLineGrid
	{
		/// <summary>
		/// Shared by all grids: black at alpha 112, one unit wide, with a short dash pattern.
		/// </summary>
		static Pen StrokeGrid = GetStrokeGrid();

		SymbolsScreenDrawingDocument drawing;

		/// <summary>
		/// Created lazily by the Commands getter on first access.
		/// </summary>
		List<NCommand> commands;
		/// <summary>
		/// Shapes this grid owns; they move with it in Translate and are deleted with it in
		/// OnRemoved.
		/// </summary>
		List<NShape> manageShapes;

		internal List<NCommand> Commands
		{
			get
			{
				if (commands == null)
					commands = new List<NCommand>();
				return commands;
			}
		}

		static Pen GetStrokeGrid()
		{
			return new Pen(Color.FromArgb(112, Color.Black), 1F) { DashCap = DashCap.Triangle, DashPattern = new float[] { 1.5F, 2.5F } };
		}

		internal LineGrid(int countSymbols, NPointF location, NSizeF size, SymbolsScreenDrawingDocument doc)
			: this(countSymbols, location.X, location.Y, size, doc) { }
		internal LineGrid(int countSymbols, float x, float y, NSizeF size, SymbolsScreenDrawingDocument doc)
		{
			this.cells = new List<CellGrid>();
			this.drawing = doc;

			this.manageShapes = new List<NShape>();
			// Cells are spaced 40 units apart whatever the size width; for example, x = 10 with
			// three symbols gives cells at 10, 50 and 90.
			for (int i = 0; i < countSymbols; i++)
			{
				cells.Add(new CellGrid(new NPointF(x, y), size));
				x += 40F;
			}
			// Needs at least one cell, since Initialize reads cells[Count - 1].
			Initialize();
		}

		void Initialize()
		{
			ButtonShape shape = ButtonShape.Create(global::Jalmenex.Visualization.Properties.Resources.menu);

			NPointF p = this.cells[this.cells.Count - 1].Rect.RightTop;
			// The button sits 7 units right of the last cell's top-right corner, level with its
			// top.
			shape.Location = new NPointF(p.X + 7F, p.Y);
			manageShapes.Add(shape);

			List<NCommand> commands = new List<NCommand>();
			NCommand cmd1 = new NCommand(new NCommandProperties { Text = Jalmenex.Visualization.Properties.Resources.String7 });
			cmd1.Click += delegate(object s, CommandEventArgs e)
			{
				drawing.InsertLine(this, false);
			};
			commands.Add(cmd1);

			NCommand cmd2 = new NCommand(new NCommandProperties { Text = Jalmenex.Visualization.Properties.Resources.String6 });
			cmd2.Click += delegate(object s, CommandEventArgs e)
			{
				drawing.InsertLine(this, true);
			};
			commands.Add(cmd2);

			NCommand cmd3 = new NCommand(new NCommandProperties { Text = Jalmenex.Visualization.Properties.Resources.String8 });
			cmd3.Properties.ImageInfo.Image = Jalmenex.ExternalInterfaces.Properties.Resources.Delete;
			cmd3.Click += delegate(object s, CommandEventArgs e)
			{
				drawing.RemoveLine(this);
			};
			commands.Add(cmd3);

			// The two callbacks switch the button's cursor between Default and Finger.
			shape.Decorators = new ShadowDecorator(shape)
								{
									NextBehavior = new ContextMenuDecoratorEx(shape, drawing, commands.ToArray(),
									e =>
									{
										shape.Style.InteractivityStyle.Cursor.Type = CursorType.Default;
									},
									delegate
									{
										shape.Style.InteractivityStyle.Cursor.Type = CursorType.Finger;
									})
								};

			// The button is inserted with history paused, so the insertion is not recorded in the
			// document history.
			drawing.HistoryService.Pause(delegate
			{
				NBatchInsert batch = new NBatchInsert(drawing, shape);

				// check if the insert operation is valid
				if (batch.CanInsert(drawing.ActiveLayer, 0, false))
				{
					// perform the insert operation
					batch.Insert(drawing.ActiveLayer, 0, false);
				}
			});
		}
		internal override void PaintBackground(Graphics gr)
		{
			int countCells = this.cells.Count;
			NRectangleF leftC = this.cells[0].Rect;
			NRectangleF rightC = this.cells[countCells - 1].Rect;

			// The top and bottom edges span the whole row, and only the first cell gets a left
			// edge; the loop below adds each cell's right edge, so shared borders are drawn once.
			gr.DrawLine(StrokeGrid, leftC.Location.X, leftC.Location.Y, rightC.RightTop.X, rightC.RightTop.Y);
			gr.DrawLine(StrokeGrid, leftC.LeftBottom.X, leftC.LeftBottom.Y, rightC.RightBottom.X, rightC.RightBottom.Y);
			gr.DrawLine(StrokeGrid, leftC.Location.X, leftC.Location.Y, leftC.LeftBottom.X, leftC.LeftBottom.Y);

			for (int i = 0; i < countCells; i++)
			{
				NRectangleF cell = this.cells[i].Rect;
				gr.DrawLine(StrokeGrid,
					cell.RightTop.X, cell.RightTop.Y, cell.RightBottom.X, cell.RightBottom.Y);
			}
		}

		internal override void Translate(float dx, float dy)
		{
			base.Translate(dx, dy);

			foreach (NShape item in manageShapes)
			{
				item.Translate(dx, dy);
			}
		}
		internal override void OnRemoved()
		{
			// The owned shapes and the symbols found in the cells go into one list, so they are
			// deleted in a single batch.
			NNodeList list = new NNodeList();
			list.AddRange(manageShapes);
			list.AddRange(this.GetChildNodes());

			NBatchDelete batch = new NBatchDelete(drawing, list);
			if (batch.CanDelete(false))
			{
				batch.Delete(false);
			}
		}
		internal override NNodeList GetChildNodes()
		{
			// Hit-testing uses only the first view; the scene bounds are converted to device
			// coordinates, and only SymbolsElement nodes are kept.
			NDrawingView drView = (NDrawingView)drawing.Views[0];
			NRectangleF rect = CellGrid.GetBounds(this.cells);
			return ((NDrawingView)drView).HitTestDocument(((NView)drView).SceneToDevice.TransformRect(rect),
				new NInstanceOfTypeFilter(typeof(SymbolsElement)));
		}
	}
}
