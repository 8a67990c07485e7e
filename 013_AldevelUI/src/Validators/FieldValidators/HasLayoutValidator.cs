using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore;
using Sitecore.Data;
using Sitecore.Data.Validators;
using Sitecore.Diagnostics;
using ISitecoreContext = Aldevel.Framework.Utils.ISitecoreContext;

namespace Aldevel.UI.Validators.FieldValidators
{
	/// <summary>
	/// Validator to check wether an item has a layout or not.
	/// </summary>
	[Serializable]
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class HasLayoutValidator : StandardValidator
	{
		/// <summary>
		/// The context to use that implements ISitecoreContext
		/// </summary>
		private ISitecoreContext m_SitecoreContext;

		private ILocalizedStringFetcher m_Labels;
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public override string Name
		{
			get
			{
				return "Item has layout";
			}
		}

		/// <summary>
		/// Gets the error message.
		/// </summary>
		/// <value>The error message.</value>
		public string ErrorMessage
		{
			get
			{
				string errorMessage;
				// A missing or empty ErrorMessage parameter falls back to the localized default
				// text; either text may hold a {0} placeholder for the field display name.
				if (string.IsNullOrEmpty(this.Parameters["ErrorMessage"]))
				{
					errorMessage = string.Format(m_Labels["The item must have a layout."], GetFieldDisplayName());
				}
				else
				{
					// A custom message with stray braces would throw FormatException in
					// string.Format, so it is then shown verbatim instead of failing validation.
					try
					{
						errorMessage = string.Format(this.Parameters["ErrorMessage"], GetFieldDisplayName());
					}
					catch (FormatException)
					{
						errorMessage = this.Parameters["ErrorMessage"];
					}
				}

				return errorMessage;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HasLayoutValidator"/> class.
		/// </summary>
		public HasLayoutValidator()
		{
			this.Init();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HasLayoutValidator"/> class.
		/// </summary>
		/// <param name="p_Info">The info.</param>
		/// <param name="p_Context">The context.</param>
		public HasLayoutValidator(SerializationInfo p_Info, StreamingContext p_Context)
			: base(p_Info, p_Context)
		{
			this.Init();
		}

		/// <summary>
		/// Evaluates this instance.
		/// </summary>
		/// <returns></returns>
		protected override ValidatorResult Evaluate()
		{
			bool hasLayout = false;
			// Only a non-empty value that parses as an item ID is looked up; anything else,
			// including an empty field, fails validation.
			if (!string.IsNullOrEmpty(this.ControlValidationValue) && ID.IsID(this.ControlValidationValue))
			{
				var item = this.m_SitecoreContext.GetCurrentDatabase()
					.GetItem(this.ControlValidationValue);

				// An ID that resolves to no item in the current database counts as having no
				// layout.
				if (item != null && item.Visualization.Layout != null)
				{
					hasLayout = true;
				}
			}

			if (hasLayout)
			{
				return ValidatorResult.Valid;
			}
			else
			{
				// Text must be set before GetFailedResult so the failed result carries this
				// message.
				Text = this.ErrorMessage;
				return this.GetFailedResult(ValidatorResult.CriticalError);
			}
		}

		/// <summary>
		/// Gets the max validator result.
		/// </summary>
		/// <returns></returns>
		protected override ValidatorResult GetMaxValidatorResult()
		{
			// Caps the reported severity at Error, while Evaluate asks for CriticalError on
			// failure.
			return GetFailedResult(ValidatorResult.Error);
		}

		/// <summary>
		/// Inits this instance.
		/// </summary>
		private void Init()
		{
            this.m_SitecoreContext = new SitecoreContextWrapper();
			this.m_Labels = LocalizedStringFetcherFactory.GetDefault();
		}
	}
}
