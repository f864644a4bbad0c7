/*
 * Represents a tracer test setup as a name and a parameter Set, created either from a name with an
 * empty Parameters set or from a package node whose Name attribute and SetupData/Parameters set
 * are read. Reading Form renders the parameter set into a fresh XmlDocument and stores that
 * element as the form's exported SetupData node. The source navigator is kept for callers and
 * stays null for setups built by name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class TracerTestSetup
	{
		private TracerTestSetupForm form;

		private Set parameters;

		private PackageNavigator navigator;

		/// <summary>
		/// Only null is rejected here, so an empty name is accepted, unlike in the Name setter.
		/// </summary>
		public TracerTestSetup(string name)
		{
			if ( name == null )
				{ throw new ArgumentNullException(); }
			
			form = new TracerTestSetupForm();
			form.Name = name;
			parameters = new Set("Parameters");
			navigator = null;
		}

		public TracerTestSetup(PackageNavigator navigator)
		{
			if ( navigator == null )
				{ throw new ArgumentNullException(); }

			form = new TracerTestSetupForm();
			form.Name = GetNameFromXml(navigator);
			parameters = GetParametersFromXml(navigator);
			this.navigator = navigator;
		}

		public string Name
		{
			get { return form.Name; }
			set
			{
				// Rejects empty as well as null, both with ArgumentNullException.
				if ( value != null && value.Length > 0 )
					{ form.Name = value; }
				else
					{ throw new ArgumentNullException(); }
			}
		}

		public TracerTestSetupForm Form
		{
			get
			{
				BuildForm();
				return form;
			}
		}

		public Set ParameterSet
			{ get { return parameters; } }

		public PackageNavigator Navigator
			{ get { return navigator; } }

		/// <summary>
		/// Runs on each Form read and replaces any node stored before.
		/// </summary>
		private void BuildForm()
		{
			if ( form != null && parameters != null )
			{
				XmlDocument document = new XmlDocument();
				XmlElement setup = parameters.GetXmlElement(document);
				form.AddNode(setup);
			}
		}

		private static string GetNameFromXml(PackageNavigator navigator)
		{
			try
			{
				return SelectName(navigator).Value;
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }
		}

		/// <summary>
		/// A missing Name attribute raises ArgumentException, which GetNameFromXml turns into
		/// PackageDataIncorrectException.
		/// </summary>
		private static PackageNavigator SelectName(PackageNavigator navigator)
		{
			navigator = navigator.Select("@Name");
			if ( navigator == null )
			{
				throw new ArgumentException("Missing "+TracerTestSetupForm.NamePath);
			}
			return navigator;
		}

		private static Set GetParametersFromXml(PackageNavigator navigator)
		{
			try
			{
				// When Select finds no SetupData it returns null, so GetSet throws
				// NullReferenceException, a SystemException that is wrapped like other read
				// errors.
				return new Set( navigator.Select("sta:SetupData").GetSet("Parameters") );
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }
		}
	}
}
