/*
 * Reflects over a type to find its handler methods and caches the result per type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MELVANIA.Event {
	public class SubscriberMethodFinder {

		/// <summary>
		/// Keyed by the type's full name. A failed scan is not stored, so a type without handlers
		/// is rescanned, and throws again, on each call.
		/// </summary>
		private Dictionary<string, List<SubscriberMethod>> methodCache;

		public SubscriberMethodFinder () {
			methodCache = new Dictionary<string, List<SubscriberMethod>> ();
		}

		public List<SubscriberMethod> Find (Type type) {
			string key = type.FullName;
			List<SubscriberMethod> subscriberMethods = null;
			lock (this) {
				if (methodCache.ContainsKey (key)) {
					subscriberMethods = methodCache[key];
				}
			}
			// The cache lookup and the store are locked separately, so two threads may scan the same
			// new type; the second stores the same methods again.
			if (subscriberMethods != null) {
				return subscriberMethods;
			}
			subscriberMethods = new List<SubscriberMethod> ();
			// GetMethods returns public methods, inherited ones included, so handlers declared on
			// a base class are found too.
			MethodInfo[] methods = type.GetMethods ();
			int length = methods.Length;
			for (int i = 0; i < length; i++) {
				MethodInfo method = methods[i];
				// Keeps only public instance methods that have a body.
				if (method.IsPublic == false || method.IsAbstract == true || method.IsStatic == true) {
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters ();
				// The single parameter's type becomes the event type used for dispatch.
				if (parameters.Length != 1) {
					continue;
				}
				Attribute[] attributes = Attribute.GetCustomAttributes (method);
				int attributeLen = attributes.Length;
				for (int j = 0; j < attributeLen; j++) {
					Attribute attribute = attributes[j];
					SubscribeAttribute subscribeAttributes = attribute as SubscribeAttribute;
					if (subscribeAttributes != null) {
						Type eventType = parameters[0].ParameterType;
						subscriberMethods.Add (new SubscriberMethod (subscribeAttributes.Code, method, eventType,
							subscribeAttributes.Sticky));
						// Only the first Subscribe attribute on a method counts.
						break;
					}
				}
			}
			if (subscriberMethods.Count == 0) {
				// A type with no handlers fails here, which makes Register throw.
				throw new Exception ("订阅失败 : " + key);
			}
			lock (this) {
				methodCache[key] = subscriberMethods;
			}
			return subscriberMethods;
		}

	}
}
