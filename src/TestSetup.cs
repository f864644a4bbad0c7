/*
 * Wraps one test setup object, a PrimitiveTestSetup, ApplicationTestSetup or TracerTestSetup,
 * together with a title, and exposes them as a serializable TestSetupForm. It is built either from
 * a title and setup or from a package node, where the title comes from sta:Title and the setup
 * from the matching child test element. The form's Setup field is refreshed from the held setup's
 * own Form each time Form is read.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class TestSetup
	{
		private TestSetupForm form;

		/// <summary>
		/// Held as object; the public overloads admit only the three setup types, and setSetup
		/// refuses null.
		/// </summary>
		private object setup;

		/// <summary>
		/// Leaves setup null; the public constructors fill it right after.
		/// </summary>
		protected TestSetup(string title)
		{
			InitForm();

			Title = title;
		}
		public TestSetup(string title, PrimitiveTestSetup setup):this(title)
			{ setSetup(setup); }
		public TestSetup(string title, ApplicationTestSetup setup):this(title)
			{ setSetup(setup); }
		public TestSetup(string title,TracerTestSetup setup):this(title)
			{ setSetup(setup); }

		public TestSetup(PackageNavigator navigator)
		{
			if ( navigator == null )
				{ throw new ArgumentNullException(); }

			InitForm();

			// A missing title yields null, which the Title setter turns into an empty string; a
			// missing or unknown setup element makes GetSetupFromXml return null, so setSetup
			// throws ArgumentNullException, a SystemException, which is rethrown as
			// PackageDataIncorrectException.
			try
			{
				Title = GetTitleFromXml(navigator);
				setSetup(GetSetupFromXml(navigator));
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }
		}

		public TestSetupForm Form
		{
			get
			{
				this.BuildForm();
				return form;
			}
		}
		public string Title
		{
			get { return form.Title; }
			// Null is stored as an empty string, so the form never holds a null title.
			set { form.Title = value==null? String.Empty : value; }
		}

		public object GetSetup()
			{ return setup; }

		/// <summary>
		/// Leaves the ref argument untouched when the held setup is of another type, so a caller
		/// passing null gets null back on a mismatch.
		/// </summary>
		public void GetSetup(ref PrimitiveTestSetup setup)
		{
			if ( GetSetup() is PrimitiveTestSetup )
				{ setup = (PrimitiveTestSetup) GetSetup(); }
		}
		public void GetSetup(ref ApplicationTestSetup setup)
		{
			if ( GetSetup() is ApplicationTestSetup )
				{ setup = (ApplicationTestSetup) GetSetup(); }
		}
		public void GetSetup(ref TracerTestSetup setup)
		{
			if ( GetSetup() is TracerTestSetup )
				{ setup = (TracerTestSetup) GetSetup(); }
		}
		public void SetSetup(PrimitiveTestSetup setup)
			{ setSetup(setup);}
		public void SetSetup(ApplicationTestSetup setup)
			{ setSetup( setup ); }
		public void SetSetup(TracerTestSetup setup)
			{ setSetup( setup ); }

		/// <summary>
		/// Rejects null with ArgumentNullException.
		/// </summary>
		private void setSetup(Object setup)
		{
			if ( setup != null ){ this.setup = setup; }
			else { throw new ArgumentNullException(); }
		}

		private void InitForm()
		{
			form = new TestSetupForm();

			form.Title = String.Empty;
			form.Setup = null;

			setup = null;
		}

		private string GetTitleFromXml(PackageNavigator navigator)
			{ return GetTextFromXml(navigator ,"sta:Title"); }

		private string GetTextFromXml(PackageNavigator navigator, string location)
		{
			string text = null;
			PackageNavigator textselect;

			textselect = navigator.Select(location);
			if ( textselect != null )
			{
				text = textselect.Value;
			}

			return text;
		}

		private object GetSetupFromXml(PackageNavigator navigator)
		{
			// In this XPath union the [1] predicate binds only to the ApplicationTest step; name
			// stays null when nothing matched, and null or any other name leads to returning null.
			PackageNavigator targetSetup = navigator.Select("sta:TracerTest | sta:PrimitiveTest | sta:ApplicationTest[1]");

			string name = (targetSetup == null)? null : targetSetup.LocalName;

			switch( name )
			{
				case "PrimitiveTest":
					return new PrimitiveTestSetup(targetSetup);
				case "ApplicationTest":
					return new ApplicationTestSetup(targetSetup);
				case "TracerTest":
					return new TracerTestSetup(targetSetup);
			}

			return null;

		}
		/// <summary>
		/// Swaps the held setup for its serializable form, so TestSetupForm.Setup holds a
		/// PrimitiveTestSetupForm, ApplicationTestSetupForm or TracerTestSetupForm matching the
		/// XmlElement choices, or null when no known setup is held.
		/// </summary>
		private void BuildForm()
		{
			Object formSetup = setup;

			if ( formSetup is PrimitiveTestSetup )
			{
				formSetup = ((PrimitiveTestSetup)formSetup).Form;
			}
			else if ( formSetup is ApplicationTestSetup )
			{
				formSetup = ((ApplicationTestSetup)formSetup).Form;
			}
			else if ( formSetup is TracerTestSetup )
			{
				formSetup = ((TracerTestSetup)formSetup).Form;
			}
			else
			{
				formSetup = null;
			}

			form.Setup = formSetup;

		}
	}

}
