/*
 * Wraps Json.NET serialization and deserialization behind fixed settings, each with two modes
 * chosen by forForm. In the default mode IHtmlStringConverter is added so HTML-string types travel
 * as plain JSON strings. Deserialization also uses ListReplacementContractResolver so List<>
 * properties are replaced, not appended to. In form mode one shared ForFormContractResolver is
 * used instead: it presents numbers, dates, TimeSpan, Guid, enums and HTML strings as JSON strings
 * and parses them back on read. Because that resolver derives from the list resolver, list
 * replacement still applies. Both entry points throw when Json.NET yields null.
 */
namespace Draravo.Helpers.JsonNETHelpersNs
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Reflection;
	using System.Web;
	using System.Web.Mvc;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Serialization;
	using IValueProvider = Newtonsoft.Json.Serialization.IValueProvider;

	public static class JsonNETHelpers
	{
		/// <summary>
		/// One instance shared by every form-mode call, so the per-type contracts that a
		/// DefaultContractResolver caches are built once rather than on each call.
		/// </summary>
		private static IContractResolver CachedCustomContractResolver = new ForFormContractResolver();

		/// <summary>
		/// Returns null, not the text "null", for null data. ReferenceLoopHandling.Error makes a
		/// cyclic object graph throw instead of being cut short.
		/// </summary>
		public static string Serialisera<T>(T data, bool formatera = false, int? maxDepth = null, bool forForm = false)
			where T : class
		{
			if (data == null) return null;
			var settings = new JsonSerializerSettings()
			{
				PreserveReferencesHandling = PreserveReferencesHandling.None,
				Converters = new List<JsonConverter>(),
				NullValueHandling = NullValueHandling.Include,
				DefaultValueHandling = DefaultValueHandling.Include,
				Formatting = formatera ? Formatting.Indented : Formatting.None,
				TypeNameHandling = TypeNameHandling.None,
				ReferenceLoopHandling = ReferenceLoopHandling.Error,
				DateFormatHandling = DateFormatHandling.IsoDateFormat,
				DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
				StringEscapeHandling = StringEscapeHandling.Default,
				MaxDepth = maxDepth,
			};

			// Form mode needs no converter, because the resolver's value provider already turns
			// HtmlString and MvcHtmlString values into their text.
			if (forForm)
			{
				settings.ContractResolver = CachedCustomContractResolver;
			}
			else
			{
				settings.Converters.Add(new IHtmlStringConverter());
			}

			String resultat;
			try
			{
				resultat = JsonConvert.SerializeObject(data, typeof(T), settings);
			}
			catch
			{
				throw;
			}
			// Turns a null result into an exception naming T, so callers see null only when the
			// input itself was null.
			if (resultat == null) throw new Exception("Vid serialisering av data, av typen '" + typeof(T).Name + "', blev json-resultatet null.");
			return resultat;
		}

		/// <summary>
		/// Ett objekt av typen T, skapad från json.
		/// </summary>
		/// <param name="data">Ett json-dokument.</param>
		/// <param name="forForm">
		/// True innebär att en resolver, som gör deserialiseringen mer dummängsäker, används.
		/// Den hanterar enums, TimeSpan och Guid.
		/// </param>
		public static T Deserialisera<T>(object data, bool forForm = false)
			where T : class, new()
		{
            if (data == null) return null;
            var text = data.ToString();
			var settings = new JsonSerializerSettings()
			{
				ObjectCreationHandling = ObjectCreationHandling.Auto,
				ContractResolver = ListReplacementContractResolver.Instance,
				Converters = new List<JsonConverter>(),
				NullValueHandling = NullValueHandling.Include,
				DefaultValueHandling = DefaultValueHandling.Populate,
				MissingMemberHandling = MissingMemberHandling.Error,
				TypeNameHandling = TypeNameHandling.None,
				ReferenceLoopHandling = ReferenceLoopHandling.Error,
				DateFormatHandling = DateFormatHandling.IsoDateFormat,
				DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
				StringEscapeHandling = StringEscapeHandling.Default,
				Culture = CultureInfo.CurrentCulture,
				CheckAdditionalContent = true,
				ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			};
			if (forForm)
			{
				// Form mode swaps out the list resolver, but ForFormContractResolver inherits from
				// it, so list properties are still replaced.
				settings.ContractResolver = CachedCustomContractResolver;
			}
			else
			{
				settings.Converters.Add(new IHtmlStringConverter());
			}
			T resultat;
			try
			{
				// The input is read through ToString, so a string or any object whose text is JSON
				// works. An unknown JSON member or trailing content after the root value makes
				// this throw, because of MissingMemberHandling.Error and CheckAdditionalContent.
				resultat = JsonConvert.DeserializeObject<T>(text, settings);
			}
			catch
			{
				throw;
			}
			if (resultat == null) throw new Exception("Vid deserialisering av json blev resultatet, av typen '" + typeof(T).Name + "', null. Json-strängen är '" + text + "'.");
			return resultat;
		}


		/// <summary>
		/// Writes any IHtmlString as its ToString text and reads a JSON string back into the
		/// requested HTML type.
		/// </summary>
		public class IHtmlStringConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return typeof(IHtmlString).IsAssignableFrom(objectType);
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				var asIHtmlString = value as IHtmlString;
				if (asIHtmlString == null)
					return;
				writer.WriteValue(asIHtmlString.ToString());
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				// A JSON null, or a token that is not a string, gives null here.
				var resultat = reader.Value as String;
				if (objectType == typeof(MvcHtmlString))
				{
					if (resultat == null) return null;
					return new MvcHtmlString(resultat);
				}
				if (objectType == typeof(HtmlString))
				{
					if (resultat == null) return null;
					return new HtmlString(resultat);
				}
				// Any other IHtmlString type is built through a constructor that takes the text as
				// its single argument.
				return Activator.CreateInstance(objectType, new Object[] { resultat });
			}
		}

		/// <summary>
		/// Denna resolver gör att deserialisera öveskriver uppställda lister istället för att lägga till.<br />
		/// https://stackoverflow.com/questions/22540613/json-net-deserialize-overwrite-list-objects-instead-of-appending + orginialfråga
		/// </summary>
		public class ListReplacementContractResolver : DefaultContractResolver
		{
			/// <summary>
			/// Created once in the static constructor and handed out through Instance. The
			/// protected constructor leaves further instances to derived resolvers only.
			/// </summary>
			private static readonly ListReplacementContractResolver _instance;

			static ListReplacementContractResolver()
			{
				_instance = new ListReplacementContractResolver();
			}

			public static ListReplacementContractResolver Instance { get { return _instance; } }

			protected ListReplacementContractResolver()
			{
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var jsonProperty = base.CreateProperty(member, memberSerialization);

				// Only overrides members with no ObjectCreationHandling of their own, such as one
				// set by a JsonProperty attribute, and only those typed List<> or derived from it.
				// Example: if a constructor fills a list with 1 and 2 and the JSON holds [3],
				// Replace leaves [3] instead of [1,2,3].
				if (!jsonProperty.ObjectCreationHandling.HasValue
					&& _typeExtensions.GetListType(jsonProperty.PropertyType) != null)
				{
					jsonProperty.ObjectCreationHandling = ObjectCreationHandling.Replace;
				}

				return jsonProperty;
			}
		}

		/// <summary>
		/// http://lib.daily-updates.com/framework-v2.0.50727/resource_Seldom_Asked_Questions_FAQ_-_Web_Forms_-_Using_AJAX.aspx<br />
		/// http://www.seebiz.com/techtips/2008/06/16/asp-net-mvc-arrays-and-lists/#ixzz4dOqD0C0J<br />
		/// Detta är en anpassad resolver för @Html.Hidden("timmar", null, new {value = JsonNETHelpers.Serialisera(värdet, false, null, true), anpassad = "TidplanenUtnyttjandeObjekt" })
		/// </summary>
		public class ForFormContractResolver : ListReplacementContractResolver
	    {
		    /// <summary>
		    /// Exact types whose values are shown as strings. The same list is passed to every
		    /// value provider.
		    /// </summary>
		    private readonly List<Type> _hanteradeTyper;
		    public ForFormContractResolver()
		    {
			    // Contains compares exact types, so unlisted types such as Boolean, Byte or
			    // DateTimeOffset keep normal Json.NET handling.
			    var hanteradeTyper = new List<Type>();
				hanteradeTyper.Add(typeof(Int16));
				hanteradeTyper.Add(typeof(Int16?));
				hanteradeTyper.Add(typeof(UInt16));
				hanteradeTyper.Add(typeof(UInt16?));
				hanteradeTyper.Add(typeof(Int32));
				hanteradeTyper.Add(typeof(Int32?));
				hanteradeTyper.Add(typeof(UInt32));
				hanteradeTyper.Add(typeof(UInt32?));
				hanteradeTyper.Add(typeof(Int64));
				hanteradeTyper.Add(typeof(Int64?));
				hanteradeTyper.Add(typeof(UInt64));
				hanteradeTyper.Add(typeof(UInt64?));
				hanteradeTyper.Add(typeof(Single));
				hanteradeTyper.Add(typeof(Single?));
				hanteradeTyper.Add(typeof(Double));
				hanteradeTyper.Add(typeof(Double?));
				hanteradeTyper.Add(typeof(Decimal));
				hanteradeTyper.Add(typeof(Decimal?));
				hanteradeTyper.Add(typeof(String));
				hanteradeTyper.Add(typeof(HtmlString));
				hanteradeTyper.Add(typeof(MvcHtmlString));
				hanteradeTyper.Add(typeof(DateTime));
				hanteradeTyper.Add(typeof(DateTime?));
				hanteradeTyper.Add(typeof(TimeSpan));
				hanteradeTyper.Add(typeof(TimeSpan?));
				hanteradeTyper.Add(typeof(Guid));
				hanteradeTyper.Add(typeof(Guid?));
				this._hanteradeTyper = hanteradeTyper;
			}

		    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		    {
			    var jsonProperty = base.CreateProperty(member, memberSerialization);
			    // Enums and nullable enums are matched by test rather than listed, since their
			    // types are open-ended.
			    if (_hanteradeTyper.Contains(jsonProperty.PropertyType) || jsonProperty.PropertyType.IsEnum || Nullable.GetUnderlyingType(jsonProperty.PropertyType)?.IsEnum == true)
			    {
					jsonProperty.ValueProvider = new ForFormValueProvider(_hanteradeTyper, jsonProperty);
					// Declaring the property as String makes Json.NET write and read a JSON
					// string. ForFormValueProvider converts between that string and the real type.
					jsonProperty.PropertyType = typeof (String);
					jsonProperty.ObjectCreationHandling = ObjectCreationHandling.Reuse;
			    }
			    return jsonProperty;
		    }

		    private class ForFormValueProvider : IValueProvider
		    {
			    private readonly List<Type> _hanteradeTyper;
			    private readonly IValueProvider _baseValueProvider;
			    private readonly Type _basePropertyType;

			    public ForFormValueProvider(List<Type> hanteradeTyper, JsonProperty baseJsonProperty)
			    {
				    _hanteradeTyper = hanteradeTyper;
				    // Requires the base property to have a value provider, since every read and
				    // write is delegated to it.
				    _baseValueProvider = baseJsonProperty.ValueProvider ?? throw new ArgumentNullException();
				    _basePropertyType = baseJsonProperty.PropertyType;
			    }

			    public Object GetValue(Object target)
			    {
				    var värde = _baseValueProvider.GetValue(target);
					// Null becomes "" so the form always holds a string. SetValue maps "" back to
					// null for non-string types.
					if (värde == null) return "";
				    // An enum is written as its number; a member with value 2 becomes "2", which
				    // Enum.Parse accepts on the way back.
				    if (_basePropertyType.IsEnum || Nullable.GetUnderlyingType(_basePropertyType)?.IsEnum == true)
				    {
						//detta får fungera, allt får vara sträng, så länge det inte används som nycklar i en dictionary
					    return ((Int32)värde).ToString();
				    }
					// ToString uses the current culture; for example Double 1.5 becomes "1,5"
					// under a culture with a decimal comma. Convert.ChangeType in SetValue reads
					// with the same culture.
					return värde.ToString() ?? "";
			    }

			    public void SetValue(Object target, Object value)
			    {
				    if (value == null)
				    {
						_baseValueProvider.SetValue(target, null);
						return;
				    }
				    // The incoming value is a string because the property type was declared String
				    // in CreateProperty.
				    var strängValue = (String)value;
					// String is checked before the empty-text rule, so a string property keeps ""
					// rather than becoming null.
					if (_basePropertyType == typeof (String))
				    {
						_baseValueProvider.SetValue(target, value);
						return;
					}
				    // HTML types wrap the text as is, including "".
				    if (_basePropertyType == typeof (MvcHtmlString))
				    {
				        _baseValueProvider.SetValue(target, new MvcHtmlString(strängValue));
				        return;
				    }
				    if (_basePropertyType == typeof (HtmlString))
				    {
				        _baseValueProvider.SetValue(target, new HtmlString(strängValue));
				        return;
				    }
				    // For the remaining types, empty text means no value.
				    if (strängValue == "")
				    {
						_baseValueProvider.SetValue(target, null);
						return;
					}
					if (_basePropertyType.IsEnum || Nullable.GetUnderlyingType(_basePropertyType)?.IsEnum == true)
				    {
						var enumType = _basePropertyType.IsEnum ? _basePropertyType : Nullable.GetUnderlyingType(_basePropertyType);
					    // Parsing ignores case and accepts a member name or the numeric text that
					    // GetValue writes.
					    var konverteratTillEnum = Enum.Parse(enumType, strängValue, true);
						_baseValueProvider.SetValue(target, konverteratTillEnum);
					    return;
				    }
				    // TimeSpan and Guid do not implement IConvertible, so Convert.ChangeType
				    // cannot produce them and they are parsed explicitly.
				    if (_basePropertyType == typeof(TimeSpan) || _basePropertyType == typeof(TimeSpan?))
				    {
						var konverteratTillObjekt = TimeSpan.Parse(strängValue);
						_baseValueProvider.SetValue(target, konverteratTillObjekt);
						return;
					}
				    if (_basePropertyType == typeof(Guid) || _basePropertyType == typeof(Guid?))
				    {
						var konverteratTillObjekt = Guid.Parse(strängValue);
						_baseValueProvider.SetValue(target, konverteratTillObjekt);
						return;
					}
					// Nullable types are unwrapped because ChangeType cannot target Nullable<T>.
					// Example: an Int32? property with "42" converts to Int32 42, which is then
					// assigned to the nullable property.
					var konverteratTillObjekt2 = Convert.ChangeType(strängValue, Nullable.GetUnderlyingType(_basePropertyType) ?? _basePropertyType);
				    _baseValueProvider.SetValue(target, konverteratTillObjekt2);
			    }
		    }
	    }
	}

	internal static class _typeExtensions
	{
		/// <summary>
		/// Returns the element type of the first List&lt;&gt; found on the type or its base chain,
		/// else null. Example: a class deriving from List&lt;string&gt; gives String, while an
		/// IList&lt;int&gt; interface or an array gives null.
		/// </summary>
		public static Type GetListType(this Type type)
		{
			while (type != null)
			{
				if (type.IsGenericType)
				{
					var genericType = type.GetGenericTypeDefinition();
					if (genericType == typeof(List<>))
					{
						return type.GetGenericArguments()[0];
					}
				}
				// Interfaces are not searched; only the base-class chain is walked, up to null.
				type = type.BaseType;
			}
			return null;
		}
	}
}
