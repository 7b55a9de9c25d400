namespace MELVANIA.Event {
	/// <summary>
	/// Links one subscriber object to one of its handler methods.
	/// </summary>
	public class Subscription {
		private object subscriber;
		private SubscriberMethod subscriberMethod;

		public Subscription (object subscriber, SubscriberMethod subscriberMethod) {
			this.subscriber = subscriber;
			this.subscriberMethod = subscriberMethod;
		}

		public object Subscriber {
			get {
				return subscriber;
			}
		}

		public SubscriberMethod SubscriberMethod {
			get {
				return subscriberMethod;
			}
		}

		/// <summary>
		/// Used by List.Contains in Subscribe and List.Remove in UnRegister. It compares the
		/// subscriber by reference and the method by instance.
		/// </summary>
		public override bool Equals (object other) {
			Subscription o = (Subscription)other;
			if (other == null) {
				return false;
			}
			return subscriber == o.subscriber && subscriberMethod.Equals (o.subscriberMethod);
		}

		public override int GetHashCode () {
			// Sums both hashes, keeping equal subscriptions at equal hashes.
			return subscriber.GetHashCode () + subscriberMethod.GetHashCode ();
		}
	}
}
