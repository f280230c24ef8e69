/*
 * Maps entity classes to rows. EntityMap collects the [AttributeMapping] properties of a type,
 * keyed by column name without regard to case, and Fill copies one row dictionary into an entity,
 * converting each value to its property's type and then setting Verified.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dot.StreamObject
{
	public class EntityObject
	{
		public bool Verified = false;
	}

	// The table and columns of an entity type, read from its [AttributeMapping] properties.
	internal class EntityMap
	{
		public string Table = "";
		public Dictionary<string, PropertyInfo> Columns = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

		public static EntityMap Of(Type type)
		{
			EntityMap map = new EntityMap();
			foreach (PropertyInfo property in type.GetProperties())
			{
				foreach (AttributeMapping mapping in property.GetCustomAttributes(typeof(AttributeMapping), true))
				{
					// The table is whatever the last mapped property read names, and a repeated
					// column name keeps the last property.
					map.Table = mapping.TableName;
					map.Columns[mapping.ColumnName] = property;
				}
			}
			return map;
		}

		public string ColumnList
		{
			get { return string.Join(", ", Columns.Keys); }
		}

		public void Fill(EntityObject entity, Dictionary<string, object> row)
		{
			foreach (KeyValuePair<string, PropertyInfo> column in Columns)
			{
				// Every mapped column must be a key of the row, since the dictionary indexer
				// throws on a missing key.
				object value = row[column.Key];
				Type type = column.Value.PropertyType;
				if (value is DBNull)
					value = type == typeof(string) ? "" : Activator.CreateInstance(type);
				column.Value.SetValue(entity, Convert.ChangeType(value, type), null);
			}
			entity.Verified = true;
		}
	}
}
