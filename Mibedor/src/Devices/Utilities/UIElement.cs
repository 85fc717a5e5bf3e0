/*
 * Wraps one reflected property as a cell that can be measured and drawn in a grid. The constructor
 * gathers the property's attributes, its object ID and its element type. _init then picks a UIType
 * and, where needed, a dictionary and a string converter. MeasureValue and DrawValue switch on
 * that UIType and read userInterfaceType, dictionary and sConverter, so they only give useful
 * output once _init has filled those fields for the element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using static Mibedor.Devices.DeviceEvents;
using Mibedor.Devices.Dictionaries;

namespace Mibedor.Devices.Utilities
{
	class UIElement
	{
		public enum UIType : int { Text=0, Value=1, Check=2, VariableKey=3, VariableKeyList=4, Dictionary=5 };
		/// <summary>
		/// Source of localized names, dictionaries and sections; _init and the Language lookups
		/// pass it on.
		/// </summary>
		private IDeviceApplication iApp;
		private System.Reflection.PropertyInfo property;
		private object[] attributes;
		/// <summary>
		/// Stays -1 when no ObjectIDAttribute is found, and then the element is never browsable.
		/// </summary>
		private int objectID;
		private bool browsable;
		/// <summary>
		/// Decided in _init: true unless the element is a variable-key list or its dictionary
		/// allows multi-select.
		/// </summary>
		private bool singleton=false;
		private UIType userInterfaceType;
		private System.Type valueType;
		private bool isArray;

		public UIElement(IDeviceApplication pIApp, System.Reflection.PropertyInfo pProperty)
		{
			this.iApp = pIApp;
			this.property = pProperty;
			attributes = getAllAttributes(this.property);
			this.objectID = getObjectIDFromAttributes(attributes);
			this.browsable=objectID>=0 && isBrowsable(attributes);
			// For a CLR array this is the element type, so an int[] property reports int and is
			// classified as an int value.
			this.valueType = pProperty.PropertyType.IsArray ? pProperty.PropertyType.GetElementType() : pProperty.PropertyType;
			// A TDeviceArray is not a CLR array, so valueType keeps the whole property type. The
			// one exception is a TDeviceArray whose generic arguments name IVariableAttribute,
			// which is narrowed to that interface.
			if (pProperty.PropertyType.Name.Contains("TDeviceArray"))
			{
				isArray = true;
				if (pProperty.PropertyType.FullName.Contains("IVariableAttribute"))
					valueType = typeof(IVariableAttribute);
			}
		}

		/// <summary>
		/// Merges attributes from the property, then from its type, then from same-named properties
		/// on the declaring type's interfaces, keeping one per exact type. The first one seen wins,
		/// so an attribute on the property hides one of the same type on its type or on an
		/// interface.
		/// </summary>
		private static object[] getAllAttributes(System.Reflection.PropertyInfo property)
		{
			List<object> collection = new List<object>(property.GetCustomAttributes(false));
			object[] attrs = property.PropertyType.GetCustomAttributes(false);
			for (int i = 0; i < attrs.Length; i++)
				_addUnique(attrs[i], collection);
			Type[] infaces = property.ReflectedType.GetInterfaces();
			// Interfaces are walked from last to first, so when several declare the property, the
			// later interface supplies the attribute.
			for (int i = infaces.Length - 1; i >= 0; i--)
			{
				System.Reflection.PropertyInfo pInfo = infaces[i].GetProperty(property.Name);
				if (pInfo != null)
				{
					attrs = pInfo.GetCustomAttributes(false);
					for (int j = 0; j < attrs.Length; j++)
						_addUnique(attrs[j], collection);
				}
			}
			return (collection.ToArray());
		}

		/// <summary>
		/// An element counts as browsable unless a BrowsableAttribute says false. With no attribute
		/// at all, the answer is true.
		/// </summary>
		private static bool isBrowsable(object[] attrs)
		{
			for (int i = 0; i < attrs.Length; i++)
				if (attrs[i] is BrowsableAttribute)
					if (!((BrowsableAttribute)attrs[i]).Browsable)
						return (false);
			return (true);
		}

		private static int getObjectIDFromAttributes(object[] attrs)
		{
			for (int i = 0; i < attrs.Length; i++)
				if (attrs[i] is ObjectIDAttribute)
					return (((ObjectIDAttribute)attrs[i]).DbID);
			return (-1);
		}

		/// <summary>
		/// Matches the exact runtime type, so a subclass of typeOfAttribute is not returned. Gives
		/// null when there is no match.
		/// </summary>
		public object GetAttribute(Type typeOfAttribute)
		{
			for (int i = 0; i < attributes.Length; i++)
				if (attributes[i].GetType().Equals(typeOfAttribute))
					return (attributes[i]);
			return (null);
		}


		private static void _addUnique(object attribute, List<object> list)
		{
			Type newType = attribute.GetType();
			for (int i = 0; i < list.Count; i++)
				if (list[i].GetType().Equals(newType))
					return;
			list.Add(attribute);
		}

		/// <summary>
		/// The if/else chain is ordered, and the first matching test fixes the UIType. A
		/// DictionaryEntryAttribute beats everything else, even on a bool or an enum. A byte
		/// cross-referenced to Setup_Streams gets a section dictionary, while an unreferenced byte
		/// falls through to Value.
		/// </summary>
		private static void _init(UIElement ele)
		{
			object o;
			// Stays Invalid without a CrossReferenceAttribute, so none of the section-based
			// branches can match.
			SectionCode rs = SectionCode.Invalid;
			ele.singleton = true;
			ele.dictionary = null;
			if ((o = ele.GetAttribute(typeof(CrossReferenceAttribute))) != null)
				rs = ((CrossReferenceAttribute)o).RelatedSection;
			if ((o = ele.GetAttribute(typeof(DictionaryEntryAttribute))) != null)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = ele.iApp.PublishDictionary(((DictionaryEntryAttribute)o).QueryCode);
			}
			else if (ele.ValueType.Equals(typeof(edbClassification)))
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = DictionaryEvents.Create(ele.ValueType, false, ele.iApp);
			}
			else if (ele.ValueType.IsEnum)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionaryEnumerator(ele.ValueType, ele.iApp);
			}
			else if (ele.ValueType.Equals(typeof(Boolean)))
				ele.userInterfaceType = UIType.Check;
			else if (ele.IsVariableAttribute)
			{
				ele.userInterfaceType = ele.IsArray ? UIType.VariableKeyList : UIType.VariableKey;
				ele.singleton = !ele.IsArray;
			}
			else if (rs == SectionCode.Setup_Discrete_Output)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionaryDiscreteOutputs(ele.iApp);
			}
			else if (ele.ValueType.GetInterface(typeof(IEventTrap).Name)!=null)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = DictionaryEvents.Create(ele.ValueType, ele.IsArray, ele.iApp);
			}
			else if (ele.ValueType.Equals(typeof(byte)) && rs == SectionCode.Setup_Streams)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionarySectionSingleton(ele.iApp[SectionCode.Setup_Streams], false);
			}
			else if (ele.ValueType.Equals(typeof(byte)) && rs == SectionCode.Setup_Pivot_Table)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionarySectionSingleton(ele.iApp[SectionCode.Setup_Pivot_Table], false);
			}
			else if (ele.ValueType.Equals(typeof(byte)) && rs == SectionCode.Setup_Analog_Input)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionarySectionSingleton(ele.iApp[SectionCode.Setup_Analog_Input], false);
			}
			else if (ele.ValueType.Equals(typeof(byte)) && rs == SectionCode.Archive_Calibration_Tables)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionarySectionCalTable(ele.iApp);
			}
			else if (ele.ValueType.Equals(typeof(UInt32)) && rs == SectionCode.Setup_Properties)
			{
				ele.userInterfaceType = UIType.Dictionary;
				ele.dictionary = new DictionarySectionProperties(ele.iApp);
			}
			else if (ele.valueType.IsValueType)
				ele.userInterfaceType = UIType.Value;
			else
				ele.userInterfaceType = UIType.Text;
			// A dictionary's multi-select setting overrides the default singleton value of true.
			if(ele.dictionary!=null)
				ele.singleton = !ele.dictionary.IsMultiSelect;
			o = ele.GetAttribute(typeof(TypeConverterAttribute));
			if (o != null)
			{
				TypeConverterAttribute tc = o as TypeConverterAttribute;
				// Type.GetType gives null for a name it cannot resolve, and then no converter is
				// set. Only a converter that derives directly from StringConverter is created; one
				// further down the hierarchy is ignored.
				Type conv = Type.GetType(tc.ConverterTypeName);
				if (conv != null)
					if (conv.BaseType.Equals(typeof(StringConverter)))
						ele.sConverter = System.Activator.CreateInstance(conv) as StringConverter;
			}
		}

		/// <summary>
		/// One shared no-wrap format, so long text is clipped and not wrapped onto a second line.
		/// </summary>
		private static StringFormat sFmt = new StringFormat(StringFormatFlags.NoWrap);

		public string Name
		{
			get
			{
				// With objectID -1, the lookup is done with -1.
				return (Language.Name(objectID, iApp));
			}
		}

		public string Description
		{
			get
			{
				return (Language.Desc(objectID, iApp));
			}
		}

		public Type ValueType
		{
			get
			{
				return (valueType);
			}
		}

		public bool IsArray
		{
			get
			{
				return (isArray);
			}
		}

		public UIType UserInterfaceType
		{
			get
			{
				return (this.userInterfaceType);
			}
		}

		public bool IsVariableAttribute
		{
			get
			{
				// True for the interface itself or for any type that implements it, matched by the
				// interface's simple name.
				return (valueType.Equals(typeof(IVariableAttribute)) || valueType.GetInterface(typeof(IVariableAttribute).Name) != null);
			}
		}

		public object GetValue(object owner)
		{
			return property.GetValue(owner, null);
		}

		public void SetValue(object owner, object value)
		{
		}

		/// <summary>
		/// Returns an empty size when the owner or the value is null, and also for variable-key
		/// lists, which take no space.
		/// </summary>
		public SizeF MeasureValue(Graphics gr, Font font, object owner)
		{
			if (owner != null)
			{

				object value = this.GetValue(owner);
				if (value != null)
				{
					switch (this.userInterfaceType)
					{
						case UIType.Check:
							// A check box has no text, so the width of "MM" is used as a fixed
							// cell size.
							return (gr.MeasureString("MM", font));
						case UIType.Text:
							return (gr.MeasureString(value.ToString(), font));
						case UIType.Value:
							if (this.sConverter != null)
								if (this.sConverter.CanConvertFrom(value.GetType()))
									value = this.sConverter.ConvertTo(value, typeof(string));
							return (gr.MeasureString(value.ToString(), font));
						case UIType.Dictionary:
							// PrepareForFormat must come before Format so the dictionary can use
							// the owning row while it resolves the value.
							this.dictionary.PrepareForFormat(owner, value);
							return (gr.MeasureString(this.dictionary.Format(value), font));
						case UIType.VariableKey:
							return (gr.MeasureString(((IVariableAttribute)value).ObjectName, font));
						case UIType.VariableKeyList:
							return (new SizeF(0.0f, 0.0f));
					}
				}
			}
			return (new SizeF(0.0f, 0.0f));
		}

		public void DrawValue(Graphics gr, Rectangle r, Brush br, Font font, object owner)
		{
			if (owner != null)
			{
				object value = this.GetValue(owner);
				if (value != null)
				{
					switch (this.userInterfaceType)
					{
						case UIType.Check:
							// Casts straight to bool, which holds because the Check type is only
							// chosen when the value type is Boolean.
							_drawCheckBox(gr, r, (bool)value);
							break;
						case UIType.Text:
							_txtToGraphics(gr, r, br, font, value.ToString());
							break;
						case UIType.Value:
							if (value != null)
								if (this.sConverter != null)
									if (this.sConverter.CanConvertFrom(value.GetType()))
										value = sConverter.ConvertTo(value, typeof(string));
							_txtToGraphics(gr, r, br, font, value.ToString());
							break;
						case UIType.Dictionary:
							this.dictionary.PrepareForFormat(owner, value);
							_txtToGraphics(gr, r, br, font, this.dictionary.Format(value));
							break;
						case UIType.VariableKey:
							_txtToGraphics(gr, r, br, font, ((IVariableAttribute)value).ObjectName);
							break;
						case UIType.VariableKeyList:
							break;
					}
				}
			}
		}

		private ADeviceDictionary dictionary = null;
		private StringConverter sConverter = null;

		private object _getDisplayValue(object row)
		{
			object value = GetValue(row);
			if (this.userInterfaceType == UIType.Value)
				if (value != null)
					if (this.sConverter != null)
						if (this.sConverter.CanConvertFrom(value.GetType()))
							value = this.sConverter.ConvertTo(value, typeof(string));
			return (value);
		}

		private static void _drawCheckBox(Graphics gr, Rectangle r, bool state)
		{
			// Worked example: with a 100×20 cell at Left 0, s = 18 and x = 0 + 50 − 9 = 41, so the
			// box sits centred with a 1-pixel margin at the top.
			int s = r.Height - 2;
			int x = r.Left + (r.Width / 2) - (s / 2);
			ControlPaint.DrawCheckBox(gr, x, r.Top + 1, s, s, state ? ButtonState.Checked : ButtonState.Normal);
		}

		protected static void _txtToGraphics(Graphics gr, Rectangle r, Brush br, Font font, string value)
		{
			if (!String.IsNullOrEmpty(value))
			{
				SizeF ss = gr.MeasureString(value, font);
				// Integer division truncates toward zero. Text 14 high in a 20-high cell gives
				// yOffset = −3, so the text moves down by 3. Text taller than the cell gives a
				// positive offset and moves up.
				int yOffset = ((int)ss.Height - r.Height) / 2;
				gr.DrawString(value, font, br, new RectangleF((float)r.X, (float)(r.Y - yOffset), (float)r.Width, (float)r.Height), sFmt);
			}
		}

		protected static void _txtToGraphicsCenter(Graphics gr, Rectangle r, Brush br, Font font, string value)
		{
			if (!String.IsNullOrEmpty(value))
			{
				SizeF ss = gr.MeasureString(value, font);
				// Adds one pixel to the rounded-down width. The horizontal offset is clamped to 0,
				// so text wider than the cell starts at its left edge, but the vertical offset is
				// not clamped.
				int width = (int)ss.Width + 1;
				int height = (int)ss.Height;
				int yOffset = (r.Height - height) / 2;
				int xOffset = (r.Width - width) / 2;
				if (xOffset < 0)
					xOffset = 0;
				// Worked example: for a 100×20 cell and 40×14 text, width = 41, xOffset = 29 and
				// yOffset = 3, giving a rectangle at (X+29, Y+3) that is 100 wide and 14 high.
				RectangleF strR = new RectangleF((float)(r.X + xOffset), (float)(r.Y + yOffset), (float)r.Width, (float)(r.Height - yOffset*2));
				gr.DrawString(value, font, br, strR, sFmt);
			}
		}

	}
}
