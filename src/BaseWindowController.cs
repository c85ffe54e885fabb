/*
 * Base for the popup controllers. Initizalization stores the window type and the manager that
 * opens and closes it, and subclasses override whichever Show overload they need.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;

public class BaseWindowController
{
    protected ILogicViewWindow logicView;
    protected Windows _type;

    public virtual void Initizalization(Windows type, ILogicViewWindow manager)
    {
        logicView = manager;
        _type = type;
    }

    public virtual void Show()
    {

    }

    public virtual void Show(params object[] list)
    {

    }
}
