using System.Collections.Generic;
using pelvavio.Editlist;
using pelvavio.Interface;

namespace pelvavio.Controller.EditList
{
    /// <summary>
    /// The edit list of a photo: its chain's filters as entries, and the changes to them, each
    /// returned as the actions the view applies.
    /// </summary>
    public class EditListController
    {
        private Photo _photo;

        /// <summary>The control point last placed or taken on the photo.</summary>
        public Filter CurrentPoint;
        private Dictionary<Filter, EditListModelFilterWrapper> _wrappers = new Dictionary<Filter, EditListModelFilterWrapper>();

        public EditListController(Photo photo)
        {
            _photo = photo;
        }

        /// <summary>The chain's filters in order, each with the same wrapper every time.</summary>
        public List<EditListModelFilterWrapper> Components
        {
            get
            {
                List<EditListModelFilterWrapper> components = new List<EditListModelFilterWrapper>();
                foreach (Filter filter in _photo.FilterChain.getFilters())
                    components.Add(Wrap(filter));
                return components;
            }
        }

        public EditListModelFilterWrapper Wrap(Filter filter)
        {
            EditListModelFilterWrapper wrapper;
            if (!_wrappers.TryGetValue(filter, out wrapper))
                _wrappers[filter] = wrapper = new EditListModelFilterWrapper(filter);
            return wrapper;
        }

        /// <summary>A new filter of the same name with the same values, in no chain.</summary>
        public static Filter Copy(Filter filter)
        {
            Filter copy = ApplicationManager.getInstance().getEngine().createFilter(filter.getName());
            foreach (pelvavio.Interface.Types.IPMParameter parameter in filter.getParameters())
                copy.setParameter(parameter);
            return copy;
        }

        /// <summary>Adds the engine's filter of that name to the chain, one undo step.</summary>
        public List<EditListActionObjectWrapper> AddFilter(string name)
        {
            Filter filter = ApplicationManager.getInstance().getEngine().createFilter(name);
            _photo.FilterChain.addFilter(filter);
            return Actions(EditListAction.Added, Wrap(filter));
        }

        public List<EditListActionObjectWrapper> RemoveFilter(EditListModelFilterWrapper component)
        {
            _photo.FilterChain.removeFilter(component.Filter);
            return Actions(EditListAction.Removed, component);
        }

        /// <summary>
        /// Gives the current point the values of a new point of its kind, where it stands, one
        /// undo step. Nothing without a current point.
        /// </summary>
        public List<EditListActionObjectWrapper> resetUPoint()
        {
            if (CurrentPoint == null || System.Array.IndexOf(_photo.FilterChain.getFilters(), CurrentPoint) < 0)
                return new List<EditListActionObjectWrapper>();
            Filter fresh = ApplicationManager.getInstance().getEngine().createFilter(CurrentPoint.getName());
            _photo.FilterChain.setUndoSectionBegin();
            foreach (pelvavio.Interface.Types.IPMParameter parameter in CurrentPoint.getParameters())
                if (parameter.Name != "x" && parameter.Name != "y")
                    CurrentPoint.setParameter(fresh.getParameter(parameter.Name));
            _photo.FilterChain.setUndoSectionEnd();
            return Actions(EditListAction.Changed, Wrap(CurrentPoint));
        }

        /// <summary>Undoes the chain's last step; the whole list is shown anew. Nothing when there is none.</summary>
        public List<EditListActionObjectWrapper> undo()
        {
            if (!_photo.FilterChain.canUndo())
                return new List<EditListActionObjectWrapper>();
            _photo.FilterChain.undo();
            return Actions(EditListAction.Rebuild, null);
        }

        public List<EditListActionObjectWrapper> redo()
        {
            if (!_photo.FilterChain.canRedo())
                return new List<EditListActionObjectWrapper>();
            _photo.FilterChain.redo();
            return Actions(EditListAction.Rebuild, null);
        }

        private static List<EditListActionObjectWrapper> Actions(EditListAction action, IEditListComponentWrapper component)
        {
            return new List<EditListActionObjectWrapper> { new EditListActionObjectWrapper(action, component) };
        }
    }
}
