using System;
using System.ComponentModel;


namespace Presentation.StaticConstruction.View3d {
	/// <summary>
	/// Provides a globalized object container for use in a <see cref="System.Windows.Forms.PropertyGrid"/>.
	/// </summary>
	internal class GlobalizedObject : ICustomTypeDescriptor {
		/// <summary>
		/// Holds the collection of globalized properties.
		/// </summary>
		PropertyDescriptorCollection _globalizedProps;
		/// <summary>
		/// The same lookup tables are handed to every GlobalizedPropertyDescriptor this object
		/// creates.
		/// </summary>
		private GlobalizedDescriptorTranslations _translations;

		/// <summary>
		/// Creates an instance of the globalized object.
		/// </summary>
		internal GlobalizedObject(GlobalizedDescriptorTranslations translations) {
			_translations = translations;
		}

		/// <summary>
		/// Gets the collection of type attributes for the specified object.
		/// </summary>
		/// <returns>An <see cref="AttributeCollection"/> containing the attributes for the object.</returns>
		public AttributeCollection GetAttributes() {
			// Passing true to each TypeDescriptor call skips this ICustomTypeDescriptor and reads
			// the real class metadata. Without it the call would come back into this object and
			// recurse.
			return TypeDescriptor.GetAttributes(this, true);
		}

		/// <summary>
		/// Returns the class name.
		/// </summary>
		/// <returns>A <see cref="String"/> containing the class name.</returns>
		public string GetClassName() {
			return TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// Returns the name of the object instance.
		/// </summary>
		/// <returns>A <see cref="String"/> containing the name of the component.</returns>
		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Returns the default property type converter.
		/// </summary>
		/// <returns>A <see cref="TypeConverter"/> that is the
		/// converter for this object, or null.</returns>
		public TypeConverter GetConverter() {
			return TypeDescriptor.GetConverter(this, true);
		}

		/// <summary>
		/// Retrieves the default event.
		/// </summary>
		/// <returns>An <see cref="EventDescriptor"/> that represents the default event, or null.</returns>
		public EventDescriptor GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		/// <summary>
		/// Retrieves the default property for this object.
		/// </summary>
		/// <returns>A <see cref="PropertyDescriptor" /> that represents the
		/// default property, or null.</returns>
		public PropertyDescriptor GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		/// <summary>
		/// Returns an editor of specified type.
		/// </summary>
		/// <param name="editorBaseType">The base type of the editor to retrieve.</param>
		/// <returns>An <see cref="Object"/> of the specified type that is the editor for this object, or null.</returns>
		public object GetEditor(Type editorBaseType) {
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		/// <summary>
		/// Returns the events for this instance of a component.
		/// </summary>
		/// <returns>An <see cref="EventDescriptorCollection" /> that represents the events for this component instance.</returns>
		public EventDescriptorCollection GetEvents() {
			return TypeDescriptor.GetEvents(this, true);
		}

		/// <summary>
		/// Returns the events for this instance of a component using the specified attribute array as a filter.
		/// </summary>
		/// <param name="attributes">An array of type <see cref="Attribute" /> that is used as a filter.</param>
		/// <returns>An <see cref="EventDescriptorCollection" /> that represents the filtered events for this component instance.</returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes) {
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Returns the properties for this instance of a component.
		/// </summary>
		/// <returns>A <see cref="PropertyDescriptorCollection" /> that represents the properties for this component instance.</returns>
		public PropertyDescriptorCollection GetProperties() {
			// The wrapped collection is built on the first call and then cached. Both overloads
			// share the cache, so whichever runs first fixes the contents, and later calls get
			// that collection whatever filter they pass.
			if (_globalizedProps == null) {
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
				// create a new globalized properties collection from the returned collection  
				_globalizedProps = new PropertyDescriptorCollection(null);
				// Each property is wrapped so the grid shows translated labels, while values are
				// still read and written through the original descriptor.
				foreach (PropertyDescriptor propDesc in props) {
					_globalizedProps.Add(
					new GlobalizedPropertyDescriptor(propDesc, _translations));
				}
			}
			return _globalizedProps;
		}

		/// <summary>
		/// Returns the properties for this instance of a component using the attribute array as a filter.
		/// </summary>
		/// <param name="attributes">An array of type <see cref="Attribute" /> that is used as a filter.</param>
		/// <returns>A <see cref="PropertyDescriptorCollection" /> that represents the filtered properties for this component instance.</returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			// see if the property collection has been created
			if (_globalizedProps == null) {
				// The attribute filter applies only when this overload is the first one to fill
				// the cache.
				PropertyDescriptorCollection props =
				TypeDescriptor.GetProperties(this, attributes, true);
				// create a new globalized properties collection from the returned collection  
				_globalizedProps = new PropertyDescriptorCollection(null);
				foreach (PropertyDescriptor propDesc in props) {
					_globalizedProps.Add(
					new GlobalizedPropertyDescriptor(propDesc, _translations));
				}
			}
			return _globalizedProps;
		}

		/// <summary>
		/// Returns an object that contains the property described by the specified property descriptor.
		/// </summary>
		/// <param name="pd">A <see cref="PropertyDescriptor" /> that represents the property whose owner is to be found.</param>
		/// <returns>An <see cref="Object" /> that represents the owner of the specified property.</returns>
		public object GetPropertyOwner(PropertyDescriptor pd) {
			// this object is the prop owner
			return this;
		}
	}

	/// <summary>
	/// Globalizes a <see cref="PropertyDescriptor"/>.
	/// </summary>
	internal class GlobalizedPropertyDescriptor : PropertyDescriptor {
		/// <summary>
		/// Holds the original property descriptor.
		/// </summary>
		private PropertyDescriptor _basePropertyDescriptor;
		private GlobalizedDescriptorTranslations _translations;

		/// <summary>
		/// Constructs the globalized property descriptor.
		/// </summary>
		/// <param name="descr">The base <see cref="PropertyDescriptor"/>.</param>
		internal GlobalizedPropertyDescriptor(PropertyDescriptor descr, GlobalizedDescriptorTranslations translations)
		: base(descr) {
			// set the base descriptor.
			_basePropertyDescriptor = descr;
			_translations = translations;
		}

		/// <summary>
		/// Returns the globalized display name for the property.
		/// </summary>
		public override string DisplayName {
			get {
				string displayName;
				// The key is the untranslated display name. If there is no entry, the untranslated
				// name is shown.
				if (_translations.GlobalizedDisplayNameDictionary.TryGetValue(base.DisplayName, out displayName)) {
					return displayName;
				}
				return base.DisplayName;
			}
		}

		/// <summary>
		/// Returns a globalized category for the property.
		/// </summary>
		public override string Category {
			get {
				string categoryResourceName;
				// The key is the untranslated category, including the default category of a
				// property that declares none. If there is no entry, the untranslated category is
				// shown.
				if (_translations.GlobalizedCategoryDictionary.TryGetValue(base.Category, out categoryResourceName)) {
					return categoryResourceName;
				}
				return base.Category;
			}
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.ComponentType"/>
		/// </summary>
		public override Type ComponentType {
			// This and the members below forward to the wrapped descriptor, so only the labels
			// differ from the underlying property.
			get { return _basePropertyDescriptor.ComponentType; }
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.IsReadOnly"/>.
		/// </summary>
		public override bool IsReadOnly {
			get { return _basePropertyDescriptor.IsReadOnly; }
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.PropertyType"/>.
		/// </summary>
		public override Type PropertyType {
			get { return _basePropertyDescriptor.PropertyType; }
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.CanResetValue"/>.
		/// </summary>
		public override bool CanResetValue(object component) {
			return _basePropertyDescriptor.CanResetValue(component);
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.GetValue"/>.
		/// </summary>
		public override object GetValue(object component) {
			return _basePropertyDescriptor.GetValue(component);
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.ResetValue"/>.
		/// </summary>
		public override void ResetValue(object component) {
			_basePropertyDescriptor.ResetValue(component);
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.SetValue"/>.
		/// </summary>
		public override void SetValue(object component, object value) {
			_basePropertyDescriptor.SetValue(component, value);
		}

		/// <summary>
		/// See <see cref="PropertyDescriptor.ShouldSerializeValue"/>.
		/// </summary>
		public override bool ShouldSerializeValue(object component) {
			return _basePropertyDescriptor.ShouldSerializeValue(component);
		}
	}
}
