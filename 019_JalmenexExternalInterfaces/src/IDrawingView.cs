/*
 * Drawing view contract: exposes the Nevron drawing document, reports which simulator, variable,
 * text, feedback, copy and paste tools are enabled, and stops the simulator.
 */
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces
{
    public interface IDrawingView
    {
        bool ExistSimulator { get; }
        bool IsEnabledSimulator { get; }
        bool IsEnabledVariableTool(NCommand command);
        NDrawingDocument Document { get; set; }
        bool IsEnabledTimerSimulator { get; }
        bool IsEnabledClockSimulator { get; }
        bool IsTextTool { get;}
        bool IsCanCopy {get;}
        bool IsCanPaste {get;}
        bool IsEnabledFeedbacksTool { get; }
        void StopSimulator();
    }
}
