/*
 * Marks a one-parameter public instance method as a handler. The finder reads only Code and
 * Sticky.
 */
using System;

namespace MELVANIA.Event {
	/* ******** 订阅者方法标记 ******** */
	public class SubscribeAttribute : Attribute {
		/// <summary>
		/// Stays -1 for the parameterless and (string, int) constructors, so those handlers receive
		/// only code-less Post calls.
		/// </summary>
		private int code = -1;
		/// <summary>
		/// No constructor sets this, so it is always false.
		/// </summary>
		private bool sticky;
		private string desc;
		private int priority;

		public SubscribeAttribute () {
		}

		public SubscribeAttribute (int code) {
			this.code = code;
		}

		public SubscribeAttribute (int code, string desc) {
			this.code = code;
			this.desc = desc;
		}

		public SubscribeAttribute (string desc, int priority) {
			this.desc = desc;
			this.priority = priority;
		}

		public SubscribeAttribute (int code, string desc, int priority) {
			this.code = code;
			this.desc = desc;
			this.priority = priority;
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
