/*
 * Attribute that marks a model property with the name or path it maps to, an ignore flag and
 * optional foreign-key details. When both a foreign key name and a primary-key field name are set,
 * PropertyName is read as two parts split at its first dot, which GetPropertyName and
 * GetForeignKeyName return.
 */
using System;

namespace FenteDex.Admin.ContextModel.Backup
{
    public class ModelPropertyAttribute : System.Attribute
    {
        public bool IsIgnore { get; set; }
        public string PropertyName { get; set; }
        public string PropertyForeignKeyName { get; set; }
        public ForeignKeyDirectionType ForeignKeyDirection { get; set; }
        public string PropertyFieldPkName { get; set; }

        public ModelPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
            IsIgnore = false;
        }

        /// <summary>
        /// A blank or whitespace foreignKeyName throws. A null fieldlPkName falls back to
        /// foreignKeyName, so IsForeignProperty is true after this constructor unless fieldlPkName
        /// is passed as an empty string.
        /// </summary>
        public ModelPropertyAttribute(string propertyName, string foreignKeyName, string fieldlPkName = null, ForeignKeyDirectionType direction = 
                ForeignKeyDirectionType.import)
        {
            if (string.IsNullOrEmpty(foreignKeyName) || string.IsNullOrWhiteSpace(foreignKeyName))
                throw new System.ArgumentNullException("O atributo 'foreignKeyName' não pode ser nulo");

            PropertyName = propertyName;
            PropertyForeignKeyName = foreignKeyName;
            PropertyFieldPkName = fieldlPkName ?? foreignKeyName;
            IsIgnore = false;
            ForeignKeyDirection = direction; 
        }

        /// <summary>
        /// Leaves PropertyName null, so GetPropertyName returns null for attributes made this way.
        /// </summary>
        public ModelPropertyAttribute(bool ignore)
        {
            IsIgnore = ignore;
        }

        private int DotPosition()
        {
            return PropertyName.IndexOf(".");
        }

        public bool IsForeignProperty()
        {
            return !string.IsNullOrEmpty(PropertyForeignKeyName) && !string.IsNullOrEmpty(PropertyFieldPkName);
        }

        public string GetPropertyName()
        {
            // Example: PropertyName "Cliente.C001_ID" yields "Cliente". A foreign property needs a
            // dot, because DotPosition returns -1 without one and Substring then throws.
            return IsForeignProperty() ? PropertyName.Substring(0, DotPosition()) : PropertyName;
        }

        public string GetForeignKeyName()
        {
            // The same example yields "C001_ID", the text after the first dot; a non-foreign
            // property gives null.
            return IsForeignProperty() ? PropertyName.Substring(DotPosition() + 1) : null;
        }
    }
}
