/*
 * Wraps a required TestSetup with a softkey, a subjected flag and a repeat count, and serializes
 * them through an OnHandSetupForm. Softkey, Subjected and Repeat are stored directly in that form,
 * while the test setup's form is copied in only when Form is read. It can also be read from a
 * PackageNavigator, where the three values come from attributes and the test setup comes from an
 * sta:TestSetup child.
 */
using System;
using System.Xml;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class OnHandSetup
	{
		private OnHandSetupForm ohsetupForm;
		private TestSetup testSetup;

		public OnHandSetup(TestSetup setup) : this(setup, null) {
		}

		/// <summary>
		/// The defaults are no softkey, not subjected and a repeat count of 1.
		/// </summary>
		public OnHandSetup(TestSetup setup, String softkey) : this(setup, softkey, false, 1) {
		}

		/// <summary>
		/// TestSetup is assigned first and throws ArgumentNullException on null; Repeat is stored
		/// without any range check.
		/// </summary>
		public OnHandSetup(TestSetup setup, String softkey, bool subjected, int repeatCount) {
			initForm();
			TestSetup = setup;
			Softkey = softkey;
			Subjected = subjected;
			Repeat = repeatCount;
		}

		private void initForm() {
			ohsetupForm = new OnHandSetupForm();
			ohsetupForm.Softkey = null;
			ohsetupForm.Subjected = false;
			ohsetupForm.Repeat = 1;
			ohsetupForm.TestSetup = null;
			testSetup = null;
		}

		public OnHandSetup(PackageNavigator navigator) {
			if (navigator != null) {
				initForm();
				try {
					Softkey = getSoftkeyFromXml(navigator);
					Subjected = getSubjectedFromXml(navigator);
					Repeat = getRepeatFromXml(navigator);
					TestSetup = createTestSetup(navigator);
				} catch (SystemException except) {
					throw new PackageDataIncorrectException(except);
				}
			} else {
				throw new ArgumentNullException();
			}
		}

		private String getSoftkeyFromXml(PackageNavigator navigator) {
			return getTextFromXml(navigator, "@Softkey");
		}

		/// <summary>
		/// A missing or empty attribute means false; XmlConvert accepts "true", "false", "1" and
		/// "0", and any other text throws FormatException, which the constructor wraps as
		/// PackageDataIncorrectException.
		/// </summary>
		private bool getSubjectedFromXml(PackageNavigator navigator) {
			bool result = false;
			String text = getTextFromXml(navigator, "@Subjected");
			if ((text != null) && (text.Length > 0)) {
				result = XmlConvert.ToBoolean(text);
			}
			return result;
		}

		/// <summary>
		/// Defaults to 1 when the attribute is missing or empty, so "3" gives 3 and no attribute
		/// gives 1; non-numeric or out-of-range text throws, and the constructor wraps the
		/// exception.
		/// </summary>
		private int getRepeatFromXml(PackageNavigator navigator) {
			int result = 1;
			String text = getTextFromXml(navigator, "@RepeatCount");
			if ((text != null) && (text.Length > 0)) {
				result = XmlConvert.ToInt32(text);
			}
			return result;
		}

		private String getTextFromXml(PackageNavigator navigator, String location) {
			String text = null;
			PackageNavigator sub = navigator.Select(location);
			if (sub != null) {
				text = sub.Value;
			}
			return text;
		}

		/// <summary>
		/// Returns null when no sta:TestSetup child exists, which the TestSetup setter rejects, so
		/// an on-hand setup without one fails to load.
		/// </summary>
		private TestSetup createTestSetup(PackageNavigator navigator) {
			TestSetup tsetup = null;
			PackageNavigator sub = navigator.Select("sta:TestSetup");
			if (sub != null) {
				tsetup = new TestSetup(sub);
			}
			return tsetup;
		}

		public OnHandSetupForm Form {
			get { return getForm(); }
		}

		private OnHandSetupForm getForm() {
			buildForm();
			return ohsetupForm;
		}

		/// <summary>
		/// Only TestSetup needs copying here, because the other three values already live in the
		/// form.
		/// </summary>
		private void buildForm() {
			TestSetupForm tsform = null;
			if (testSetup != null) {
				tsform = testSetup.Form;
			}
			ohsetupForm.TestSetup = tsform;
		}

		public String Softkey {
			get {
				return ohsetupForm.Softkey;
			}
			set {
				ohsetupForm.Softkey = value;
			}
		}

		public bool Subjected {
			get {
				return ohsetupForm.Subjected;
			}
			set {
				ohsetupForm.Subjected = value;
			}
		}

		public int Repeat {
			get {
				return ohsetupForm.Repeat;
			}
			set {
				ohsetupForm.Repeat = value;
			}
		}

		public TestSetup TestSetup {
			get {
				return testSetup;
			}
			set {
				setTestSetup(value);
			}
		}
		private void setTestSetup(TestSetup setup) {
			if (setup != null) {
				testSetup = setup;
			} else {
				throw new ArgumentNullException();
			}
		}
	}
}
