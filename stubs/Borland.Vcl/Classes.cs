// Stands in for Borland VCL for .NET's Classes/Controls object model as the editor uses it:
// TComponent with its owner (Owner, Components, FindComponent, freeing owned components),
// TComponentHelper, TCollection, EAssertionFailed, InitCheck and the control-type
// interfaces (TControl, TWinControl, TCustomEdit, TCustomListControl) that the concrete
// Windows Forms based controls implement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Borland.Vcl
{
	public interface TControl
	{
		object Tag { get; set; }
		string Name { get; set; }
		int Left { get; set; }
		int Top { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		bool Visible { get; set; }
		bool Enabled { get; set; }
		TColor Color { get; set; }
		void BeginDrag(bool Immediate, int Threshold);
		void Free();
	}

	public interface TWinControl : TControl
	{
	}

	public interface TCustomEdit : TWinControl
	{
		TFont Font { get; set; }
	}

	public interface TCustomListControl : TWinControl
	{
		int ItemIndex { get; set; }
	}

	public interface TCollection
	{
		int Count { get; }
		void Clear();
		void Delete(int Index);
	}

	public interface TListControlItems : TCollection
	{
		TListControlItem get_Items(int Index);
	}

	/// <summary>An item of a list control: a caption with an attached object.</summary>
	public class TListControlItem : TCollectionItem
	{
		private string FCaption = "";
		public object Data;

		public string Caption
		{
			get { return FCaption; }
			set { FCaption = value; Changed(); }
		}

		public override string ToString()
		{
			return FCaption ?? "";
		}
	}

	/// <summary>An item that knows the collection it sits in and tells it of changes.</summary>
	public abstract class TCollectionItem
	{
		internal IList FOwnerList;
		internal Action<TCollectionItem> FOnChange;

		public int Index
		{
			get { return FOwnerList == null ? -1 : FOwnerList.IndexOf(this); }
		}

		protected void Changed()
		{
			if (FOnChange != null)
				FOnChange(this);
		}
	}

	/// <summary>An ordered list of items of type T, with the VCL collection calls.</summary>
	public class TItemList<T> : TCollection, IEnumerable<T> where T : TCollectionItem
	{
		internal readonly List<T> FItems = new List<T>();
		private readonly Func<T> FCreate;
		internal Action OnChanged;

		internal TItemList(Func<T> ACreate)
		{
			FCreate = ACreate;
		}

		internal void Changed()
		{
			if (OnChanged != null)
				OnChanged();
		}

		public int Count
		{
			get { return FItems.Count; }
		}

		public int Capacity
		{
			get { return FItems.Capacity; }
			set { if (value >= FItems.Count) FItems.Capacity = value; }
		}

		public T this[int Index]
		{
			get { return FItems[Index]; }
		}

		public T get_Items(int Index)
		{
			return FItems[Index];
		}

		public T Add()
		{
			T Result = FCreate();
			Result.FOwnerList = FItems;
			Result.FOnChange = delegate { Changed(); };
			FItems.Add(Result);
			Changed();
			return Result;
		}

		public void Clear()
		{
			foreach (T item in FItems)
				item.FOwnerList = null;
			FItems.Clear();
			Changed();
		}

		public void Delete(int Index)
		{
			FItems[Index].FOwnerList = null;
			FItems.RemoveAt(Index);
			Changed();
		}

		internal void Move(int OldIndex, int NewIndex)
		{
			T item = FItems[OldIndex];
			FItems.RemoveAt(OldIndex);
			FItems.Insert(NewIndex, item);
			Changed();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return FItems.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return FItems.GetEnumerator();
		}
	}

	/// <summary>A non-visual component with an owner.</summary>
	public class TComponent : Component
	{
		public string Name = "";

		public TComponent(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
		}

		public void Free()
		{
			Dispose();
		}
	}

	/// <summary>Who owns which component: the owner frees them and finds them by name.</summary>
	internal static class TOwnership
	{
		private class TInfo
		{
			public Component Owner;
			public readonly List<Component> Components = new List<Component>();
		}

		private static readonly ConditionalWeakTable<Component, TInfo> FInfos = new ConditionalWeakTable<Component, TInfo>();

		private static TInfo Info(Component AComponent)
		{
			return FInfos.GetValue(AComponent, delegate { return new TInfo(); });
		}

		public static void Insert(Component AOwner, Component AComponent)
		{
			if (AOwner == null || AComponent == null)
				return;
			Info(AComponent).Owner = AOwner;
			Info(AOwner).Components.Add(AComponent);
			AComponent.Disposed += delegate
			{
				TInfo ownerInfo;
				if (FInfos.TryGetValue(AOwner, out ownerInfo))
					ownerInfo.Components.Remove(AComponent);
			};
			if (Info(AOwner).Components.Count == 1)
				AOwner.Disposed += delegate { FreeComponents(AOwner); };
		}

		private static void FreeComponents(Component AOwner)
		{
			TInfo info;
			if (!FInfos.TryGetValue(AOwner, out info))
				return;
			for (int i = info.Components.Count - 1; i >= 0; i--)
				if (i < info.Components.Count)
					info.Components[i].Dispose();
		}

		public static Component Owner(Component AComponent)
		{
			TInfo info;
			return AComponent != null && FInfos.TryGetValue(AComponent, out info) ? info.Owner : null;
		}

		public static IList<Component> Components(Component AOwner)
		{
			TInfo info;
			if (AOwner != null && FInfos.TryGetValue(AOwner, out info))
				return info.Components;
			return new Component[0];
		}

		public static string NameOf(Component AComponent)
		{
			if (AComponent is System.Windows.Forms.Control)
				return ((System.Windows.Forms.Control)AComponent).Name;
			if (AComponent is TComponent)
				return ((TComponent)AComponent).Name;
			return null;
		}

		public static Component FindComponent(Component AOwner, string AName)
		{
			if (string.IsNullOrEmpty(AName))
				return null;
			foreach (Component component in Components(AOwner))
				if (string.Equals(NameOf(component), AName, StringComparison.OrdinalIgnoreCase))
					return component;
			return null;
		}
	}

	/// <summary>The owner-related members of a component, called through accessor names.</summary>
	public static class TComponentHelper
	{
		public static Component get_Owner(Component Self)
		{
			return TOwnership.Owner(Self);
		}

		public static int get_ComponentCount(Component Self)
		{
			return TOwnership.Components(Self).Count;
		}

		public static Component get_Components(Component Self, int Index)
		{
			return TOwnership.Components(Self)[Index];
		}
	}

	public class EAssertionFailed : Exception
	{
		public EAssertionFailed(string Msg) : base(Msg)
		{
		}
	}

	/// <summary>How a form class reference constructs a form without its resource.</summary>
	public enum InitCheck { }
}
