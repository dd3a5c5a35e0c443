using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Мастер рабочего места: страницы модулей по очереди, кнопки «Назад», «Далее», «Готово», «Отмена».
  /// Tag страницы, с которой ушли вперед, становится Tag следующей; Tag последней — результатом мастера.
  /// </summary>
  internal sealed class WizardForm : Form, IWizard
  {
    private readonly List<IWizardPage> pages;
    private readonly Panel pagePanel = new Panel();
    private readonly Label titleLabel = new Label();
    private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
    internal readonly Button cancelButton = new Button();
    internal readonly Button finishButton = new Button();
    internal readonly Button nextButton = new Button();
    internal readonly Button repeatButton = new Button();
    internal readonly Button prevButton = new Button();
    private IWizardPage current;

    public WizardForm(IEnumerable<IWizardPage> pages)
    {
      // Copied once. Pages returns this same list, so changes made through it are seen by
      // Following, StepBack and IsFinishPage.
      this.pages = new List<IWizardPage>(pages);
      titleLabel.Dock = DockStyle.Top;
      titleLabel.Font = new Font(Font, FontStyle.Bold);
      titleLabel.Padding = new Padding(8, 8, 0, 0);
      titleLabel.Height = 30;
      pagePanel.Dock = DockStyle.Fill;
      buttonPanel.Dock = DockStyle.Bottom;
      buttonPanel.FlowDirection = FlowDirection.RightToLeft;
      buttonPanel.Height = 36;
      // The panel flows right to left, so the first button added sits rightmost. Closing this way
      // leaves Result null.
      AddButton(cancelButton, "Отмена", delegate { Close(); });
      AddButton(finishButton, "Готово", delegate { StepForward(current, true); });
      AddButton(nextButton, "Далее >", delegate { FireWizardNext(); });
      // Starts again at the first page that is not skipped, without asking the current page. A
      // null tag keeps that page's Tag.
      AddButton(repeatButton, "Повторить", delegate { ShowPage(Following(-1), null, true); });
      AddButton(prevButton, "< Назад", delegate { StepBack(); });
      repeatButton.Visible = false;
      // Order matters: WinForms docks the last added control first, so the Fill panel, added
      // first, takes what the title and buttons leave.
      Controls.Add(pagePanel);
      Controls.Add(titleLabel);
      Controls.Add(buttonPanel);
      ClientSize = new Size(560, 350);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      foreach (IWizardPage page in this.pages)
        page.Wizard = this;
      ShowPage(Following(-1), null, true);
    }

    /// <summary>
    /// Tag последней страницы при завершении мастера.
    /// </summary>
    internal object Result { get; private set; }

    private void AddButton(Button button, string text, EventHandler click)
    {
      button.Text = text;
      button.AutoSize = true;
      button.Click += click;
      buttonPanel.Controls.Add(button);
    }

    /// <summary>
    /// Следующая после index страница, которую не надо пропускать, или null.
    /// </summary>
    private IWizardPage Following(int index)
    {
      // Index -1 starts from the first page. IsSkip is read on each call, so skipping can change
      // between moves.
      return pages.Skip(index + 1).FirstOrDefault(page => !page.IsSkip);
    }

    /// <summary>
    /// Страница на месте текущей; пришедшая вперед получает Tag предыдущей и узнает об этом.
    /// </summary>
    private void ShowPage(IWizardPage page, object tag, bool forward)
    {
      if (page == null)
        return;
      if (current != null)
        pagePanel.Controls.Remove((Control)current);
      // A null tag keeps the Tag the page already has; going back and repeating rely on this.
      if (tag != null)
        page.Tag = tag;
      current = page;
      Control control = (Control)page;
      control.Dock = DockStyle.Fill;
      pagePanel.Controls.Add(control);
      if (forward)
        page.OnSteppedFromPrevious();
      page.Activate();
      Text = titleLabel.Text = page.Title;
      prevButton.Enabled = pages.IndexOf(page) > 0;
      nextButton.Enabled = !IsFinishPage;
      finishButton.Enabled = IsFinishPage;
    }

    private void StepBack()
    {
      int index = pages.IndexOf(current);
      IWizardPage previous = pages.Take(index).LastOrDefault(page => !page.IsSkip);
      if (previous == null)
        return;
      // The page is told before it leaves. Clearing current keeps ShowPage from removing it twice.
      current.OnSteppingToPrevious();
      pagePanel.Controls.Remove((Control)current);
      current = null;
      ShowPage(previous, null, false);
    }

    protected override void Dispose(bool disposing)
    {
      // Pages not on the panel are not children of the form, so its own disposal would not reach
      // them.
      if (disposing)
        foreach (IWizardPage page in pages)
          page.Dispose();
      base.Dispose(disposing);
    }

    #region IWizard

    public List<IWizardPage> Pages
    {
      get { return pages; }
    }

    public IWin32Window Window
    {
      get { return this; }
    }

    public bool IsFinishPage
    {
      get { return Following(pages.IndexOf(current)) == null; }
    }

    public void SetFinish(bool finished)
    {
      finishButton.Enabled = finished;
    }

    public void FireWizardNext()
    {
      FireWizardNext(null);
    }

    public void FireWizardNext(bool? finished)
    {
      StepForward(current, finished);
    }

    public void ShowCancelOnly(bool isShowPrev)
    {
      prevButton.Visible = isShowPrev;
      nextButton.Visible = finishButton.Visible = false;
      cancelButton.Visible = true;
    }

    public void ShowFinishOnly(bool isShowPrev)
    {
      prevButton.Visible = isShowPrev;
      nextButton.Visible = cancelButton.Visible = false;
      finishButton.Visible = finishButton.Enabled = true;
    }

    public void Finish(object tag)
    {
      Result = tag;
      // Result is set before Close, so it is ready when ShowDialog returns OK.
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Страница записывает свой результат; дальше — следующая страница с ним или, на последней, завершение.
    /// </summary>
    public void StepForward(IWizardPage previousPage, bool? finished)
    {
      if (!previousPage.StepForward())
        return;
      IWizardPage next = Following(pages.IndexOf(previousPage));
      // A true finished ends the wizard even with pages left. The page's Finish can still refuse,
      // and the wizard then stays open.
      if (finished == true || next == null)
      {
        if (previousPage.Finish())
          Finish(previousPage.Tag);
        return;
      }
      ShowPage(next, previousPage.Tag, true);
    }

    public void SetVisiblePrevButton(bool visibled)
    {
      prevButton.Visible = visibled;
    }

    public void SetVisibleNextButton(bool visibled)
    {
      nextButton.Visible = visibled;
    }

    public void SetVisibleRepeatButton(bool visibled)
    {
      repeatButton.Visible = visibled;
    }

    public void SetVisibleCancelButton(bool visibled)
    {
      cancelButton.Visible = visibled;
    }

    #endregion
  }
}
