/*
 * Describes one discovered handler: the method to invoke, its event type and the code it answers
 * to.
 */
using System;
using System.Reflection;

namespace MELVANIA.Event {
	/* ******** 订阅者方法标记 ******** */
	public class SubscriberMethod {
		/// <summary>
		/// Stays -1 under the constructors that take no code.
		/// </summary>
		private int code = -1;
		private MethodInfo methodInfo;
		private Type eventType;
		/// <summary>
		/// Carried through from the attribute, which always supplies false.
		/// </summary>
		private bool sticky;
		/// <summary>
		/// No constructor sets this, so it stays 0.
		/// </summary>
		private int priority;

		public SubscriberMethod (MethodInfo methodInfo, Type eventType) {
			this.methodInfo = methodInfo;
			this.eventType = eventType;
		}

		public SubscriberMethod (MethodInfo methodInfo, Type eventType, bool sticky) {
			this.methodInfo = methodInfo;
			this.eventType = eventType;
			this.sticky = sticky;
		}

		public SubscriberMethod (int code, MethodInfo methodInfo, Type eventType) {
			this.code = code;
			this.methodInfo = methodInfo;
			this.eventType = eventType;
		}

		public SubscriberMethod (int code, MethodInfo methodInfo, Type eventType, bool sticky) {
			this.code = code;
			this.methodInfo = methodInfo;
			this.eventType = eventType;
			this.sticky = sticky;
		}

		/// <summary>
		/// Equals is not overridden, so two instances are equal only when they are the same object.
		/// Subscription equality relies on the finder's cached instances to detect duplicates.
		/// </summary>
		public MethodInfo MethodInfo {
			get {
				return methodInfo;
			}
		}

		public Type EventType {
			get {
				return eventType;
			}
		}

		public int Code {
			get {
				return code;
			}
		}

		public bool Sticky {
			get {
				return sticky;
			}
		}
	}
}
