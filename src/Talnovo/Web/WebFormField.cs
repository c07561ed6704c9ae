namespace Talnovo.Web
{
    using System;

    /// <summary>
    /// A single field that's sent to the webserver via a WWWForm.
    /// </summary>
    [Serializable]
    public struct WebFormField
    {
        public string fieldName;
        public string fieldValue;

        /// <summary>
        /// Add some value to the form field's value.
        /// </summary>
        public static WebFormField operator +(WebFormField formField, int amount)
        {
            // A non-numeric value is returned unchanged. The struct is a copy, so the caller's
            // original field is not modified. Example: "41" + 1 gives "42".
            if (int.TryParse(formField.fieldValue, out int val))
            {
                formField.fieldValue = (val + amount).ToString();
            }
            return formField;
        }

        public override string ToString()
        {
            return $"[{nameof(fieldName)} = {fieldName}; {nameof(fieldValue)} = {fieldValue}]";
        }
    }
}
