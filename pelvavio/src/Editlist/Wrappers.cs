using System.Drawing;
using pelvavio.Interface;
using pelvavio.Interface.Types;

namespace pelvavio.Editlist
{
    /// <summary>An entry of the edit list.</summary>
    public interface IEditListComponentWrapper
    {
        string Name { get; }
    }

    /// <summary>
    /// A filter of the chain as the edit list shows it. Whether its opacity applies is kept in
    /// the filter (so it is undone with it); whether the opacity row is open, and its size, are
    /// the view's.
    /// </summary>
    public class EditListModelFilterWrapper : IEditListComponentWrapper
    {
        public const string OPACITY_ON = "pelvavio.OpacityOn";

        public readonly Filter Filter;
        public bool OpacityExpanded;
        public Size OpacityDialogSize;

        public EditListModelFilterWrapper(Filter filter)
        {
            Filter = filter;
        }

        public string Name
        {
            get { return Filter.getName(); }
        }

        public bool OpacityOn
        {
            get { return Filter.getParameter(OPACITY_ON).Value.aInt != 0; }
            set
            {
                IPMParameter parameter = new IPMParameter();
                parameter.Name = OPACITY_ON;
                parameter.Type = IPMParameterType.pINT32;
                parameter.Value.aInt = value ? 1 : 0;
                Filter.setParameter(parameter);
            }
        }
    }

    public enum EditListAction
    {
        Added,
        Removed,
        Changed,
        Rebuild
    }

    /// <summary>A change the edit list view applies: an entry added, removed or changed, or all rebuilt.</summary>
    public class EditListActionObjectWrapper
    {
        public readonly EditListAction Action;
        public readonly IEditListComponentWrapper Component;

        public EditListActionObjectWrapper(EditListAction action, IEditListComponentWrapper component)
        {
            Action = action;
            Component = component;
        }
    }
}
