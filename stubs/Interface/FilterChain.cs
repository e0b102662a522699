// Stand-in for the image engine's filter chain and filters: an ordered list of filters over a
// picture, with undo steps taken between setUndoSectionBegin and setUndoSectionEnd.
using System;
using System.Collections.Generic;
using System.Linq;
using pelvavio.Interface.Types;

namespace pelvavio.Interface
{
	public class FilterChain
	{
		// One state of the chain: its filters and each one's parameters.
		private class Step
		{
			internal List<Filter> Filters;
			internal List<Dictionary<string, IPMParameter>> Parameters;
		}

		private Picture _picture;
		private List<Filter> _filters = new List<Filter>();
		private Stack<Step> _undo = new Stack<Step>();
		private Stack<Step> _redo = new Stack<Step>();
		private int _sectionDepth;
		private Step _sectionStart;
		private bool _changed;
		private bool _valid = true;

		internal FilterChain() { }

		public static bool IsValid(FilterChain chain)
		{
			return chain != null && chain._valid;
		}

		public void setPicture(Picture picture, bool takeOwnership)
		{
			_picture = picture;
		}

		public void getPicture(out Picture picture)
		{
			if (_picture == null)
				throw new EngineException("The chain has no picture");
			picture = _picture;
		}

		public SavePicture createSavePicture(string path, bool withPreview)
		{
			if (!Picture.IsValid(_picture))
				throw new EngineException("The chain has no picture");
			return new SavePicture(_picture, path);
		}

		public Filter[] getFilters()
		{
			return _filters.ToArray();
		}

		public void addFilter(Filter filter)
		{
			Change(() => { _filters.Add(filter); filter.Chain = this; });
		}

		public void removeFilter(Filter filter)
		{
			Change(() => _filters.Remove(filter));
		}

		// Each change outside a section is a step of its own.
		internal void Change(Action change)
		{
			setUndoSectionBegin();
			change();
			_changed = true;
			setUndoSectionEnd();
		}

		public void setUndoSectionBegin()
		{
			if (_sectionDepth++ == 0)
			{
				_sectionStart = Take();
				_changed = false;
			}
		}

		public void setUndoSectionEnd()
		{
			if (_sectionDepth == 0 || --_sectionDepth > 0)
				return;
			if (_changed)
			{
				_undo.Push(_sectionStart);
				_redo.Clear();
			}
		}

		public bool canUndo()
		{
			return _undo.Count > 0;
		}

		public bool canRedo()
		{
			return _redo.Count > 0;
		}

		public void undo()
		{
			if (!canUndo())
				throw new EngineException("Nothing to undo");
			_redo.Push(Take());
			Restore(_undo.Pop());
		}

		public void redo()
		{
			if (!canRedo())
				throw new EngineException("Nothing to redo");
			_undo.Push(Take());
			Restore(_redo.Pop());
		}

		internal void clearUndo()
		{
			_undo.Clear();
			_redo.Clear();
		}

		public void eraseFilterChain()
		{
			_valid = false;
			_filters.Clear();
			clearUndo();
		}

		private Step Take()
		{
			return new Step { Filters = new List<Filter>(_filters), Parameters = _filters.Select(f => f.CopyParameters()).ToList() };
		}

		private void Restore(Step step)
		{
			_filters = new List<Filter>(step.Filters);
			for (int i = 0; i < _filters.Count; i++)
				_filters[i].SetParameters(step.Parameters[i]);
		}
	}

	public class Filter
	{
		private string _name;
		private string _kind;
		private string _layout;
		private Dictionary<string, IPMParameter> _parameters = new Dictionary<string, IPMParameter>();

		internal FilterChain Chain;

		internal Filter(string name, string kind, string layout)
		{
			_name = name;
			_kind = kind;
			_layout = layout;
		}

		public string getName()
		{
			return _name;
		}

		/// <summary>"filter" for an adjustment, else the kind of control point.</summary>
		public string getKind()
		{
			return _kind;
		}

		/// <summary>The filter's panel as an IPM layout description.</summary>
		public string getLayout()
		{
			return _layout;
		}

		public IPMParameter[] getParameters()
		{
			return _parameters.Values.ToArray();
		}

		/// <summary>The parameter of that name; an unset one has only its name.</summary>
		public IPMParameter getParameter(string name)
		{
			IPMParameter parameter;
			if (!_parameters.TryGetValue(name, out parameter))
				parameter.Name = name;
			return parameter;
		}

		/// <summary>Sets a value; within a chain the change is an undo step.</summary>
		public void setParameter(IPMParameter parameter)
		{
			Action set = () => _parameters[parameter.Name] = Copy(parameter);
			if (Chain != null)
				Chain.Change(set);
			else
				set();
		}

		/// <summary>A blank bitmap's handle for a named picture of the layout.</summary>
		public void getBitmapHandle(string name, out IntPtr handle)
		{
			if (string.IsNullOrEmpty(name))
				throw new EngineException("No picture of that name");
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(16, 16))
				handle = bitmap.GetHbitmap();
		}

		internal Dictionary<string, IPMParameter> CopyParameters()
		{
			return _parameters.ToDictionary(p => p.Key, p => Copy(p.Value));
		}

		internal void SetParameters(Dictionary<string, IPMParameter> parameters)
		{
			_parameters = parameters.ToDictionary(p => p.Key, p => Copy(p.Value));
		}

		private static IPMParameter Copy(IPMParameter parameter)
		{
			if (parameter.Value.aArray != null)
				parameter.Value.aArray = (string[])parameter.Value.aArray.Clone();
			if (parameter.Value.aVector != null)
				parameter.Value.aVector = (double[])parameter.Value.aVector.Clone();
			return parameter;
		}
	}
}
