/*
 * Shared helpers for random selection, enum reflection, type lookup and byte serialization. The
 * static constructor creates one shared Random, used by Shuffle and SelectRandomItem, and one
 * ProtobufSerializer. The GetRandomItem overloads create their own Random per call. Every weighted
 * pick ends in the overload that takes a double array. Serialize and the Deserialize methods
 * choose protobuf or JSON by SharedSettings.IsUseProtobufSerializer, so bytes only round-trip when
 * both sides use the same setting.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using GameDevWare.Serialization;
using Entities;

namespace SharedLib
{
    public static class Utils
    {
        private static Random rnd;
        private static ProtobufSerializer serializer;

        static Utils()
        {
            serializer = new ProtobufSerializer();
            rnd = new Random();
        }

		/// <summary>
		/// Moves to the next index and wraps to 0 past the last name. For example, with three
		/// names, index 2 becomes 3, which equals the count, so 0 is returned.
		/// </summary>
		public static int IncrementEnumIndex<T>(int currentEnumIndex) where T : struct
		{
			if (++currentEnumIndex == Enum.GetNames(typeof(T)).Length)
				currentEnumIndex = 0;
			return currentEnumIndex;
		}

        /// <summary>
        /// Fisher–Yates shuffle in place: n walks down from the end, and slot n is swapped with a
        /// random slot k in [0, n]. Lists of zero or one item are left unchanged.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = rnd.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        public static T GetRandomItem<T>(IEnumerable<T> elements, System.Linq.Expressions.Expression<Func<T, double>> ProbabilityParameter, int seed) 
        {
            // Weights are computed in element order, so weight i belongs to element i; the
            // expression is compiled inside the query for each element.
            return Utils.GetRandomItem(elements, (from el in elements select ProbabilityParameter.Compile()(el)).ToArray<double>(), seed);
        }
        
        public static T GetRandomItemByProgressionFunction<T>(IEnumerable<T> elements, int seed = 0) 
        {
            if (elements.Count() == 0)
                return default(T);
            
            var count = elements.Count();
            // The triangular number count*(count+1)/2 is computed in integer arithmetic. Weight i
            // is (i+1)*100/T, so the weights sum to 100 and later elements weigh more. For count
            // 3: T=6, weights 16.67, 33.33, 50.
            double motherNumber = ((count) * (count + 01)) / 2;
            double[] probabilities = new double[count];
            for(int i = 0; i < count; i++)
                probabilities[i] = (i + 1) * (100d / motherNumber);
            
            return Utils.GetRandomItem(elements, probabilities, seed);
        }

        public static T GetRandomItem<T>(IEnumerable<T> elements, int seed = 0)
        {
            if (elements.Count() == 0)
                return default(T);

            Random rand;
            // A seed of 0 means an unseeded Random; any other seed makes the pick repeatable.
            if (seed == 0)
                rand = new Random();
            else
                rand = new Random(seed);

            int elementsCount = elements.Count();
            int randomResult = rand.Next(0, elementsCount);
            return elements.ElementAt(randomResult);
        }

        /// <summary>
        /// Expects at least as many probability entries as elements, read by matching index.
        /// </summary>
        public static T GetRandomItem<T>(IEnumerable<T> elements, double[] probability, int seed = 0) 
        {
            if (elements.Count() == 0)
                return default(T);

            Random rand;
            if (seed == 0)
                rand = new Random();
            else
                rand = new Random(seed);

            double maxProbability = double.MinValue;

            for (int i = 0; i < elements.Count(); i++)
            {
                double probabilityTemp = probability[i];
                if (probabilityTemp > maxProbability)
                    maxProbability = probabilityTemp;
            }

            // The maximum is truncated to int before adding 1. Next's upper bound is exclusive, so
            // the draw r falls in [0, floor(max)].
            int randomGenMax = (int)maxProbability + 1; // max + 1 to include max value
            int randomResult = rand.Next(0, randomGenMax);
            List<T> itemsThatPassed = new List<T>();
            for (int i = 0; i < elements.Count(); i++)
            {
                double probabilityTemp = probability[i];
                // Keeps every element whose weight is at least r, then picks uniformly among them.
                // With weights 16.67, 33.33, 50 and r=20, only the last two remain, each with
                // equal chance.
                if (probabilityTemp >= randomResult)
                    itemsThatPassed.Add(elements.ElementAt(i));
            }
            //any one element has higher proposability than generated random
            if (itemsThatPassed.Count > 0)
            {
                int randomResultIndex = rand.Next(0, itemsThatPassed.Count);
                return itemsThatPassed[randomResultIndex];
            }
            // Reached when no weight is at least the draw.
            throw new Exception("no items putted into random generator");
        }

        /// <summary>
        /// Returns the attribute's Description text. Returns empty when the value has no single
        /// member name, such as an unnamed numeric value, or when the member lacks
        /// EnumDescriptionAttribute.
        /// </summary>
        public static string GetLName(this Enum val)
        {
            Type enumType = val.GetType();
            string valName = Enum.GetName(enumType, val);
            if (valName != null)
            {
                FieldInfo fieldInfo = enumType.GetField(valName);
                if (fieldInfo != null)
                {
                    var enumDescriptionAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(EnumDescriptionAttribute)) as EnumDescriptionAttribute;
                    if (enumDescriptionAttribute != null)
                    {
                        return enumDescriptionAttribute.Description;
                    }
                }
            }
            return string.Empty;
        }

		/// <summary>
		/// Same lookup as GetLName, with ".Description" appended to the text.
		/// </summary>
		public static string GetDescription(this Enum val)
		{
			Type enumType = val.GetType();
			string valName = Enum.GetName(enumType, val);
			if (valName != null)
			{
				FieldInfo fieldInfo = enumType.GetField(valName);
				if (fieldInfo != null)
				{
					var enumDescriptionAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(EnumDescriptionAttribute)) as EnumDescriptionAttribute;
					if (enumDescriptionAttribute != null)
					{
						return enumDescriptionAttribute.Description + ".Description";
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Same lookup as GetLName, with ".Deep" appended to the text.
		/// </summary>
		public static string GetDeepDescription(this Enum val)
		{
			Type enumType = val.GetType();
			string valName = Enum.GetName(enumType, val);
			if (valName != null)
			{
				FieldInfo fieldInfo = enumType.GetField(valName);
				if (fieldInfo != null)
				{
					var enumDescriptionAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(EnumDescriptionAttribute)) as EnumDescriptionAttribute;
					if (enumDescriptionAttribute != null)
					{
						return enumDescriptionAttribute.Description + ".Deep";
					}
				}
			}
			return string.Empty;
		}

		public static T ToEnum<T>(this string value)
		{
			// Matching is case-insensitive; Enum.Parse throws on a name that is not defined.
			return (T)Enum.Parse(typeof(T), value, true);
		}

		public static Type GetTypeByName(this string str)
		{
			// Takes Ship's assembly-qualified name and swaps its type name for str, so str is
			// resolved within Ship's namespace and assembly. Type.GetType returns null when no
			// such type exists.
			return Type.GetType(typeof(Ship).AssemblyQualifiedName.Replace(typeof(Ship).Name, str));
		}

		public static byte[] Serialize(object obj)
		{
			// Null is rejected before either format is chosen.
			if (obj == null) throw new ArgumentNullException();
            if (SharedSettings.IsUseProtobufSerializer)
                return serializer.Serialize(obj, true);
			using (var stream = new MemoryStream())
			{
				Json.Serialize(obj, stream);
				byte[] objBytes = stream.ToArray();
				return objBytes;
			}
		}

		public static object Deserialize(Type objType, byte[] bytes)
		{
			if (bytes == null) throw new ArgumentNullException();
            if (SharedSettings.IsUseProtobufSerializer)
                return serializer.Deserialize(objType, bytes, true);
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return Json.Deserialize(objType, stream);
			}
		}

        public static object DeserializeList(Type objType, byte[] bytes)
        {
            if (bytes == null) throw new ArgumentNullException();
            if (SharedSettings.IsUseProtobufSerializer)
                return serializer.DeserializeList(objType, bytes, true);
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                // The JSON path reads into List<objType>, so the result is a list of the given
                // element type.
                var listType = typeof(List<>).MakeGenericType(new Type[] { objType });
                return Json.Deserialize(listType, stream);
            }
        }
		
		public static T Deserialize<T>(byte[] objBytes)
		{
            if (SharedSettings.IsUseProtobufSerializer)
                return serializer.Deserialize<T>(objBytes, true);
			using (MemoryStream stream = new MemoryStream(objBytes))
			{
				// Casts the result of the non-generic overload, which checks the serializer
				// setting again.
				return (T)Deserialize(typeof(T), objBytes);
			}
		}

		public static bool IsHasAttribute<TAttribute>(this Enum element) where TAttribute : Attribute
		{
			Type indexType = element.GetType();
			// Finds the enum member by its ToString name and reads only attributes declared on
			// that member, because inherit is false.
			MemberInfo[] memInfo = indexType.GetMember(element.ToString());
			object[] attrs = memInfo[0].GetCustomAttributes(typeof(TAttribute), false);
			return attrs.Length > 0 ? true : false;
		}

		public static T SelectRandomItem<T>(this List<T> list)
		{
			// Uniform pick using the shared Random; the upper bound is exclusive, so every index
			// from 0 to Count-1 can come up.
			int rndIndex = rnd.Next(0, list.Count);
			return list[rndIndex];
		}
    }
}
