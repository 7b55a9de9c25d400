/*
 * Pairs a posted event with its code while it waits in the bus queue.
 */
namespace MELVANIA.Event {
	public class EventObject {
		private int code;
		private object eventObject;

		public EventObject (int code, object eventObject) {
			this.code = code;
			this.eventObject = eventObject;
		}

		public int Code {
			get {
				return code;
			}
		}

		public object EObject {
			get {
				return eventObject;
			}
		}
	}
}
