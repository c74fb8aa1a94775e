// Stand-in for the Boo runtime helpers (Boo.Lang.Runtime.RuntimeServices) that decompiled UnityScript calls:
// conversions, equality and string concatenation with Boo's loose typing.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		// op_Equality found per (left type, right type); typeof(void) stands for null.
		private static readonly ConcurrentDictionary<(Type, Type), MethodInfo> equalityOperators = new ConcurrentDictionary<(Type, Type), MethodInfo>();

		/// <summary>
		/// Converts value to toType: unchanged when it already fits, numbers between numeric types
		/// (and enums), anything to string, or through a user conversion operator. Null gives null, or
		/// the default for a value type. Anything else throws InvalidCastException.
		/// </summary>
		public static object Coerce(object value, Type toType) {
			if (toType == null) {
				throw new ArgumentNullException(nameof(toType));
			}
			if (value == null) {
				if (toType.IsValueType && Nullable.GetUnderlyingType(toType) == null) {
					return Activator.CreateInstance(toType);
				}
				return null;
			}
			if (toType.IsInstanceOfType(value)) {
				return value;
			}
			Type target = Nullable.GetUnderlyingType(toType) ?? toType;
			if (target == typeof(string)) {
				return ToText(value);
			}
			if (IsNumeric(value) || value is bool || value is char || value is Enum) {
				if (target.IsEnum) {
					return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
				}
				if (IsNumericType(target) || target == typeof(bool) || target == typeof(char)) {
					object numeric = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture) : value;
					return Convert.ChangeType(numeric, target, CultureInfo.InvariantCulture);
				}
			}
			MethodInfo conversion = FindConversion(value.GetType(), value.GetType(), target) ?? FindConversion(target, value.GetType(), target);
			if (conversion != null) {
				return conversion.Invoke(null, new object[] { value });
			}
			throw new InvalidCastException("Cannot coerce " + value.GetType().FullName + " to " + toType.FullName + ".");
		}

		/// <summary>
		/// Boo's ==: null-safe, numbers equal by value whatever their types (1 == 1.0f), a type's own
		/// == operator when it has one (so a destroyed engine object equals null), otherwise Equals.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs) {
			if (ReferenceEquals(lhs, rhs)) {
				return true;
			}
			if (IsNumeric(lhs) && IsNumeric(rhs)) {
				if (IsFloating(lhs) || IsFloating(rhs)) {
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				}
				return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
			}
			(Type, Type) key = (lhs == null ? typeof(void) : lhs.GetType(), rhs == null ? typeof(void) : rhs.GetType());
			MethodInfo op = equalityOperators.GetOrAdd(key, _ => FindEquality(lhs, rhs));
			if (op != null) {
				return (bool)op.Invoke(null, new object[] { lhs, rhs });
			}
			if (lhs == null || rhs == null) {
				return false;
			}
			return lhs.Equals(rhs);
		}

		/// <summary>Any number to int (a non-integer rounds as Convert does); strings and other objects throw.</summary>
		public static int UnboxInt32(object value) {
			if (value is int i) {
				return i;
			}
			if (IsNumeric(value) || value is bool || value is char || value is Enum) {
				return Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			throw new InvalidCastException("Cannot unbox " + (value == null ? "null" : value.GetType().FullName) + " as int.");
		}

		public static string op_Addition(string lhs, string rhs) {
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs) {
			return string.Concat(lhs, ToText(rhs));
		}

		private static string ToText(object value) {
			if (value == null) {
				return string.Empty;
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static bool IsNumeric(object value) {
			return value != null && IsNumericType(value.GetType());
		}

		private static bool IsFloating(object value) {
			return value is float || value is double || value is decimal;
		}

		private static bool IsNumericType(Type type) {
			switch (Type.GetTypeCode(type)) {
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return !type.IsEnum;
				default:
					return false;
			}
		}

		// A public static op_Implicit / op_Explicit declared on owner that turns from into to.
		private static MethodInfo FindConversion(Type owner, Type from, Type to) {
			foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static)) {
				if (method.Name != "op_Implicit" && method.Name != "op_Explicit") {
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(from) && to.IsAssignableFrom(method.ReturnType)) {
					return method;
				}
			}
			return null;
		}

		// A public static op_Equality on either side's type (or a base type) that takes both values.
		private static MethodInfo FindEquality(object lhs, object rhs) {
			Type[] owners = { lhs?.GetType(), rhs?.GetType() };
			foreach (Type start in owners) {
				for (Type owner = start; owner != null && owner != typeof(object); owner = owner.BaseType) {
					foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)) {
						if (method.Name != "op_Equality" || method.ReturnType != typeof(bool)) {
							continue;
						}
						ParameterInfo[] parameters = method.GetParameters();
						if (parameters.Length == 2 && Accepts(parameters[0].ParameterType, lhs) && Accepts(parameters[1].ParameterType, rhs)) {
							return method;
						}
					}
				}
			}
			return null;
		}

		private static bool Accepts(Type parameter, object value) {
			if (value == null) {
				return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
			}
			return parameter.IsInstanceOfType(value);
		}
	}
}
