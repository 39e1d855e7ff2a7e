/*
 * Shows the edit engine's error and success reports. Each error is stamped with the current time
 * and written to a memo, and the boxes above it are filled with the line, positions, record,
 * table, item, sequence and field the engine reports at that moment. Prepare hooks the two
 * handlers to the engine's ErrorEvent and SuccessEvent, and Unprepare unhooks them, so the frame
 * updates only between those calls. FOnlyShowLastError decides whether the memo holds just the
 * latest message or a growing log.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
namespace Torlanor.FTEditor
{
	public partial class TErrorsFrame: TEditorFrame
	{
		#region Designer Managed Code
		public Borland.Vcl.TMemo ErrorsMemo;
		public Borland.Vcl.TFlowPanel TopFlowPanel;
		public Borland.Vcl.TPanel LinePanel;
		public Borland.Vcl.TLabel LineLabel;
		public Borland.Vcl.TEdit LineEdit;
		public Borland.Vcl.TPanel LinePosPanel;
		public Borland.Vcl.TLabel LinePosLabel;
		public Borland.Vcl.TEdit LinePosEdit;
		public Borland.Vcl.TPanel FilePosPanel;
		public Borland.Vcl.TLabel FilePosLabel;
		public Borland.Vcl.TEdit FilePosEdit;
		public Borland.Vcl.TPanel RecordPanel;
		public Borland.Vcl.TLabel RecordLabel;
		public Borland.Vcl.TEdit RecordEdit;
		public Borland.Vcl.TPanel TablePanel;
		public Borland.Vcl.TLabel TableLabel;
		public Borland.Vcl.TEdit TableEdit;
		public Borland.Vcl.TPanel ActiveIndexPanel;
		public Borland.Vcl.TLabel ActiveIndexLabel;
		public Borland.Vcl.TEdit ActiveIndexEdit;
		public Borland.Vcl.TPanel ItemIndexPanel;
		public Borland.Vcl.TLabel ItemIndexLabel;
		public Borland.Vcl.TEdit ItemIndexEdit;
		public Borland.Vcl.TPanel FieldPanel;
		public Borland.Vcl.TLabel FieldLabel;
		public Borland.Vcl.TEdit FieldEdit;
		public Borland.Vcl.TPanel SequencePanel;
		public Borland.Vcl.TLabel SequenceLabel;
		public Borland.Vcl.TEdit SequenceEdit;
		public Borland.Vcl.TSplitter TopSplitter;
		#endregion

		/// <summary>
		/// True, as the constructor sets it, makes each error replace the memo text and each
		/// success empty it; false appends every message as a new memo line.
		/// </summary>
		internal bool FOnlyShowLastError;

		#region updating
		internal void HandleErrorEvent(string errorText)
		{
			Torlanor.FieldedText.TFieldedTextField myTField;
			errorText = DateTime.Now + "> " + errorText;
			if ((FOnlyShowLastError))
			{
				ErrorsMemo.Text = errorText;
			}
			else
			{
				ErrorsMemo.Lines.Add(errorText);
			}
			LineEdit.Text = FEditEngine.LineNumber.ToString();
			LinePosEdit.Text = FEditEngine.LinePos.ToString();
			FilePosEdit.Text = FEditEngine.Position.ToString();
			RecordEdit.Text = FEditEngine.RecordNumber.ToString();
			TableEdit.Text = FEditEngine.TableNumber.ToString();
			ActiveIndexEdit.Text = FEditEngine.ActiveItemNumber.ToString();
			// An error outside any sequence item blanks the item index and sequence boxes.
			if (FEditEngine.CurrentSequenceItem != null)
			{
				// The item's Index goes through TEditEngine.IndexToNumber before it is shown, and
				// the sequence name is read from CurrentSequence only when CurrentSequenceItem is
				// set.
				ItemIndexEdit.Text = TEditEngine.IndexToNumber(FEditEngine.CurrentSequenceItem.Index).ToString();
				SequenceEdit.Text = FEditEngine.CurrentSequence.Name;
			}
			else
			{
				ItemIndexEdit.Text = "";
				SequenceEdit.Text = "";
			}
			myTField = FEditEngine.CurrentField;
			if (myTField != null)
			{
				FieldEdit.Text = myTField.Name;
			}
			else
			{
				FieldEdit.Text = "";
			}
		}

		internal void HandleSuccessEvent()
		{
			if ((FOnlyShowLastError))
			{
				ErrorsMemo.Text = "";
			}
			else
			{
				ErrorsMemo.Lines.Add(DateTime.Now + ">  Success");
			}
			// Success clears every position box.
			LineEdit.Text = "";
			LinePosEdit.Text = "";
			RecordEdit.Text = "";
			ActiveIndexEdit.Text = "";
			FieldEdit.Text = "";
			SequenceEdit.Text = "";
			ItemIndexEdit.Text = "";
			FilePosEdit.Text = "";
			TableEdit.Text = "";
		}

		#endregion
		#region overrides
		protected internal override int GetInitialHeight()
		{
			return 50;
		}

		protected internal override int GetInitialWidth()
		{
			return 300;
		}
		#endregion
		static TErrorsFrame()
		{
			// Runs the type initializer of Units.ErrorsFrame before this class is first used, so
			// its static state is ready.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.ErrorsFrame).TypeHandle);
		}
		public TErrorsFrame(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			FOnlyShowLastError = true;
			ErrorsMemo.Text = "";
		}
		#region other overrides
		public override void Prepare(TEditEngine myEditEngine, TBinder myBinder)
		{
			base.Prepare(myEditEngine, myBinder);
			// The handlers are attached after base.Prepare, because they are added through
			// FEditEngine.
			FEditEngine.ErrorEvent += new TErrorEvent(HandleErrorEvent);
			FEditEngine.SuccessEvent += new TSuccessEvent(HandleSuccessEvent);
		}

		public override void Unprepare()
		{
			// A new delegate instance still removes the earlier subscription, because delegates
			// compare equal by target and method; unhooking comes before base.Unprepare while
			// FEditEngine is still in use.
			FEditEngine.ErrorEvent -= new TErrorEvent(HandleErrorEvent);
			FEditEngine.SuccessEvent -= new TSuccessEvent(HandleSuccessEvent);
			base.Unprepare();
		}

		#endregion
	}
}
