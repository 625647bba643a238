/*
 * Maps the public properties of a record type T to and from a DraravoRow keyed by property name,
 * using reflection. A static list of transferable properties is built once per T and drives
 * CreateFieldsFromRow, which converts each row value to the property's type through
 * SetValueFromObject. CreateRowFromFields goes the other way over every public property, turning
 * enums into int and empty nullables into null. Conversion overflows are rethrown with the
 * target's DebuggerDisplay, the property and the value, so the offending row can be traced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Fendafen;
using DraravoRow = Draravo.Model.DraravoRow;

namespace FendafenInterface
{
	public class Record<T> where T : new()
	{
		/// <summary>
		/// Static per closed generic type, so each T has its own list; _checkTransfer fills it and
		/// afterwards it is only read.
		/// </summary>
		static List<Transfer> _transfers;
		public T Item { get; set; }

		static Record()
		{
			_checkTransfer();
		}

		public Record()
		{
			// Returns at once here, since the static constructor has already filled _transfers.
			_checkTransfer();
			Item = new T();
		}

		public Record(T _item)
		{
			_checkTransfer();
			Item = _item;
		}

		public void CreateFieldsFromRow(T _item, DraravoRow row)
		{
			foreach (var field in _transfers)
			{
				try
				{
					// With IgnoreIfMissing false, a missing column makes the indexer throw, and
					// that is reported as an Exception naming T and the property.
					if (!field.IgnoreIfMissing || row.ContainsKey(field.Name))
						SetValueFromObject(_item, field.PropertyInfo, row[field.Name]);
				}
				catch (KeyNotFoundException)
				{
					throw new Exception(string.Format("Cannot transfer value to {0}.{1}", typeof(T), field.Name));
				}
			}
		}

		public DraravoRow CreateRowFromFields(T _item)
		{
			var row = new DraravoRow();

			// Walks every public property rather than _transfers, so ignored, read-only and
			// class-typed properties are written too.
			foreach (var prop in typeof(T).GetProperties())
			{
				row[prop.Name] = GetValueFromObject(_item, prop);
			}

			return row;
		}

		public object GetValueFromObject(T item, PropertyInfo oProp)
		{
			Type tProp = oProp.PropertyType;

			// An empty nullable returns null. A nullable enum with a value falls through to the
			// enum branch and is returned as int.
			if (tProp.IsGenericType && tProp.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
			{
				object value = oProp.GetValue(item);
				if (value == null)
				{
					return null;
				}
				tProp = new NullableConverter(oProp.PropertyType).UnderlyingType;
			}

			if (tProp.IsEnum)
				return (int) oProp.GetValue(item);

			return oProp.GetValue(item);
		}

		public void SetValueFromObject(T targetItem, PropertyInfo oProp, object propertyValue)
		{
			Type tProp = oProp.PropertyType;

			// A null string becomes "" unless the property has FendafenKeepNullAttribute.
			if (tProp.FullName == "System.String" && propertyValue == null)
			{
				if (Attribute.IsDefined(oProp, typeof (FendafenKeepNullAttribute)))
				{
					oProp.SetValue(targetItem, null, null);
					return;
				}

				oProp.SetValue(targetItem, "", null);
				return;
			}

			try
			{
				if (tProp.IsGenericType && tProp.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
				{
					if (propertyValue == null)
					{
						oProp.SetValue(targetItem, null, null);
						return;
					}
					tProp = new NullableConverter(oProp.PropertyType).UnderlyingType;
				}

				// The enum is rebuilt from the value's text parsed as int, so "3" gives the member
				// whose value is 3.
				if (tProp.IsEnum)
				{
					oProp.SetValue(targetItem, Enum.ToObject(tProp, int.Parse(propertyValue.ToString())), null);
					return;
				}

				// Rounds to two places with Math.Round's default to-even rule: 2.345 becomes 2.34
				// and 2.355 becomes 2.36.
				if (tProp.FullName == "System.Decimal")
				{
					var old = (decimal) Convert.ChangeType(propertyValue, tProp);
					var correct = Math.Round(old, 2);
					oProp.SetValue(targetItem, correct, null);
					return;
				}

				oProp.SetValue(targetItem, Convert.ChangeType(propertyValue, tProp), null);
			}
			catch (OverflowException caugth)
			{
				// Only overflow is handled here; other conversion errors propagate unchanged.
				// Properties marked FendafenIgnoreAbnormals get null instead of an exception.
				if (Attribute.IsDefined(oProp, typeof(FendafenIgnoreAbnormalsAttribute)))
				{
					oProp.SetValue(targetItem, null, null);
					return;
				}

				// Försök att få fram DebuggerDisplay.
				string display = null;
				// Any failure to read DebuggerDisplay is swallowed and shown as "?" in the
				// message.
				try
				{
					display = _getFieldOrPropertyValue(targetItem, "DebuggerDisplay").ToString();
				}
				catch (Exception)
				{
				}
 
				string text = caugth.Message + " (Target: " + ((display == null) ? "?" : display) + ", Fält: " + oProp.DeclaringType.Name + "." + oProp.Name + string.Format(", Värde: {0}", propertyValue) + ")";
				var newcaugth = new OverflowException(text, caugth);
				throw newcaugth;
			}
		}

		/// <summary>
		/// Keeps writable properties that are value types (including enums and nullables) or
		/// System.String. Interface-typed, other class-typed and FendafenTransferIgnore properties
		/// are left out.
		/// </summary>
		static void _checkTransfer()
		{
			if (_transfers == null)
			{
				_transfers = new List<Transfer>();
				var allFields = typeof(T).GetProperties();

				foreach (PropertyInfo prop in allFields)
				{
					if (Attribute.IsDefined(prop, typeof(FendafenTransferIgnoreAttribute)))
						continue;

					if (!prop.CanWrite || prop.PropertyType.IsInterface)
						continue;

					if (prop.PropertyType.IsClass == false || (prop.PropertyType.Name == "String" && prop.PropertyType.Namespace == "System"))
					{
						_transfers.Add(new Transfer
						{
							Name = prop.Name,
							PropertyInfo = prop,
							IgnoreIfMissing = Attribute.IsDefined(prop, typeof(FendafenTransferIgnoreIfMissingAttribute))
						});
					}
				}
			}
		}

		/// <summary>
		/// Looks up a field before a property, including non-public ones, and throws
		/// ArgumentException when neither exists.
		/// </summary>
		static object _getFieldOrPropertyValue(object instance, string name)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			var type = instance.GetType();

			// Force inspection of non-public members for protected and private fields.
			const BindingFlags DeclaredFieldFlags = BindingFlags.Instance |
			                                        BindingFlags.Static |
			                                        BindingFlags.Public |
			                                        BindingFlags.NonPublic |
			                                        BindingFlags.FlattenHierarchy;

			var fieldInfo = type.GetField(name, DeclaredFieldFlags);

			if (fieldInfo == null)
			{
				var propertyInfo = type.GetProperty(name, DeclaredFieldFlags);
				if (propertyInfo == null)
				{
					throw new ArgumentException("Hittar varken ett field eller en property med namnet '" + name + "' i typen '" + type.FullName + "'.");
				}

				return propertyInfo.GetValue(instance, null);
			}
			return fieldInfo.GetValue(instance);
		}
	}
}
