/*
 * Attribute that can be placed several times on one property, each instance naming a dotted
 * property path and an expected value. IsEquals follows that path by reflection from a given
 * object and tests the end value against Value, with IsNegative inverting the test.
 */
namespace Jalmenex.ExternalInterfaces {
	using System;
	using System.Drawing.Design;
	using System.Reflection;

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public sealed class DependentBrowsableAttribute : Attribute {
		private string nameProperty;
		private Type[] exclusiveType = Type.EmptyTypes;
		private object _value;
		private bool isNegative;

		public DependentBrowsableAttribute() { }

		public Type[] ExclusiveType {
			get { return exclusiveType; }
			set { exclusiveType = value; }
		}

		public bool IsNegative {
			get { return isNegative; }
			set { isNegative = value; }
		}

		public object Value {
			get { return _value; }
			set {
				_value = value;
			}
		}

		public string NameProperty {
			get { return nameProperty; }
			set { nameProperty = value; }
		}

		public bool IsEquals(object parent) {
			string[] chains = nameProperty.Split('.');
			object val = null;

			foreach(string chain in chains) {
				// The lookup also finds non-public instance properties, searched on the runtime
				// type of the current object.
				PropertyInfo prop = parent.GetType().GetProperty(chain, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

				if(prop == null) {
					return false;
				}

				val = prop.GetValue(parent, null);

				// A null link ends the walk early, so the null itself becomes the value compared.
				if(val == null) {
					break;
				}

				parent = val;
			}

			// A null end value never matches a primitive Value, whatever IsNegative says.
			// Otherwise the equality result must equal !isNegative: with Value true and IsNegative
			// false, only a true end value passes.
			return (_value == null || !_value.GetType().IsPrimitive || val != null) && Equals(val, _value) == !isNegative;
		}
	}
}
