/*
 * Edits a copy of one entity in a modal dialog and changes the caller's object only on save. The
 * constructor keeps the passed object as OriginalEntity, fills a fresh Entity through Copy, then
 * calls Initialize. The save buttons close with DialogResult true once Validate passes. ShowDialog
 * then copies the edits back with PasteBack, stores OriginalEntity in the parent window's
 * collection that matches its runtime type, and calls ActionAfterPersistence.
 */
using VALRELIO.Persistence;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using VALRELIO.Entities;

namespace VALRELIO.Gui
{
	public abstract class DetailWindowBase<T> : Window, INotifyPropertyChanged where T: BaseEntity, new()
	{
		public MainWindow ParentWindow { get; set; }
		public bool Continue { get; set; }
		public bool NewEntity { get; set; }
		public T Entity { get; set; }
		public T OriginalEntity { get; set; }

		private string additionalValidationMessage;

		protected abstract void Copy();
		protected abstract void PasteBack();

		/// <summary>
		/// Called from the base constructor after Copy, so it sees the copied values but runs
		/// before any subclass constructor body.
		/// </summary>
		protected abstract void Initialize();

		protected virtual void ActionAfterPersistence()
		{
		}

		public string AdditionalValidationMessage
		{
			get
			{
				return additionalValidationMessage;
			}
			set
			{
				additionalValidationMessage = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("AdditionalValidationMessage"));
				}
			}
		}

		public DetailWindowBase(MainWindow parentWindow, T entity = null)
		{
			NewEntity = entity == null;
			ParentWindow = parentWindow;
			Entity = new T();
			if (entity == null)
			{
				OriginalEntity = new T();
			}
			else
			{
				OriginalEntity = entity;
				// Copy runs only for an existing entity; for a new one, Entity and OriginalEntity
				// both start as fresh default objects.
				Copy();
			}
			Initialize();
			// Setting Owner can throw, for example when the parent window has not been shown yet;
			// the error is ignored so the dialog can still open.
			try
			{
				Owner = parentWindow;
			}
			catch (Exception) { }
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
		}

		public new void ShowDialog()
		{
			bool? result = base.ShowDialog();
			// A null result counts as cancelled: nothing is written back or stored.
			if (!(result ?? false))
			{
				Continue = false;
				return;
			}
			PasteBack();
			// If OriginalEntity is none of the four types, nothing is stored, but
			// ActionAfterPersistence still runs.
			if (OriginalEntity is Student)
			{
				ParentWindow.Students.InsertOrUpdate(OriginalEntity as Student, true);
			}
			else if (OriginalEntity is Offering)
			{
				ParentWindow.Offerings.InsertOrUpdate(OriginalEntity as Offering, true);
			}
			else if (OriginalEntity is SchoolClass)
			{
				ParentWindow.SchoolClasses.InsertOrUpdate(OriginalEntity as SchoolClass, true);
			}
			else if (OriginalEntity is Teacher)
			{
				ParentWindow.Teachers.InsertOrUpdate(OriginalEntity as Teacher, true);
			}

			ActionAfterPersistence();
		}

		protected void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		protected void SaveAndQuitButton_Click(object sender, RoutedEventArgs e)
		{
			if (!Validate())
			{
				return;
			}
			Continue = false;
			DialogResult = true;
			Close();
		}

		protected void SaveAndContinueButton_Click(object sender, RoutedEventArgs e)
		{
			(sender as RadButton).Focus();
			if (!Validate())
			{
				return;
			}
			Continue = true;
			DialogResult = true;
			Close();
		}

		private bool Validate()
		{
			Entity.Validate(null);
			if(Entity.HasErrors)
			{
				return false;
			}
			AdditionalValidation();
			// An override must set the message back to null once its checks pass, or every later
			// save is refused.
			if(AdditionalValidationMessage != null)
			{
				return false;
			}
			return true;
		}

		protected virtual void AdditionalValidation()
		{ }

		protected void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			(sender as TextBox).SelectAll();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
