/*
 * Routes event objects to handler methods by the event's runtime type and an integer code.
 * Register scans a subscriber through SubscriberMethodFinder and records each handler in two maps
 * that must stay in step: one used by Post to deliver, and one used by UnRegister to undo. Post
 * queues the event and drains the queue only when no delivery is already running. An event posted
 * from inside a handler is therefore delivered after the current one, in order. Register and
 * UnRegister lock the bus, while Post and IsRegister take no lock.
 */
using System;
using System.Collections.Generic;

namespace MELVANIA.Event {

	public class EventBus {
		private SubscriberMethodFinder subscriberMethodFinder;
		/// <summary>
		/// Delivery index: the exact event parameter type, mapped to every subscription for it.
		/// </summary>
		private Dictionary<Type, List<Subscription>> subscriptionsByEventType;
		/// <summary>
		/// Reverse index used by UnRegister. A type appears once per handler, so two handlers
		/// taking the same event type list it twice.
		/// </summary>
		private Dictionary<object, List<Type>> typesBySubscriber;

		/// <summary>
		/// Holds events posted while a drain is in progress.
		/// </summary>
		private Queue<EventObject> eventQueue;
		/// <summary>
		/// True while Post is draining the queue. A nested Post only enqueues.
		/// </summary>
		private bool isPosting;

		/// <summary>
		/// The constructor is private, so GetDefault's instance is the only bus.
		/// </summary>
		private EventBus () {
			subscriberMethodFinder = new SubscriberMethodFinder ();
			subscriptionsByEventType = new Dictionary<Type, List<Subscription>> ();
			typesBySubscriber = new Dictionary<object, List<Type>> ();
			eventQueue = new Queue<EventObject> ();
		}

		public static EventBus GetDefault () {
			return Inner.INSTANCE;
		}

		/// <summary>
		/// The nested holder class creates the single instance through its static field
		/// initializer.
		/// </summary>
		private static class Inner {
			internal static EventBus INSTANCE = new EventBus ();
		}

		/// <summary>
		/// Find throws when the type has no handlers, so such an object cannot be registered. A
		/// duplicate partway through throws after the earlier handlers were already added.
		/// </summary>
		public void Register (object subscriber) {
			Type subscriberClass = subscriber.GetType ();
			List<SubscriberMethod> subscriberMethods = subscriberMethodFinder.Find (subscriberClass);
			lock (this) {
				int size = subscriberMethods.Count;
				for (int i = 0; i < size; i++) {
					SubscriberMethod subscriberMethod = subscriberMethods[i];
					Subscribe (subscriber, subscriberMethod);
				}
			}
		}

		/// <summary>
		/// Matches only on the exact runtime type name of registered objects, so registering a
		/// subclass does not count for its base type.
		/// </summary>
		public bool IsRegister (Type type) {
			foreach (object obj in typesBySubscriber.Keys) {
				Type register = obj.GetType ();
				if (type.FullName.Equals (register.FullName)) {
					return true;
				}
			}
			return false;
		}

		private void Subscribe (object subscriber, SubscriberMethod subscriberMethod) {
			Type eventType = subscriberMethod.EventType;
			Subscription newSubscription = new Subscription (subscriber, subscriberMethod);
			List<Subscription> subscriptions = null;
			if (subscriptionsByEventType.ContainsKey (eventType)) {
				subscriptions = subscriptionsByEventType[eventType];
				// Subscription equality compares the subscriber reference and the cached
				// SubscriberMethod. Registering the same object twice therefore throws here.
				if (subscriptions.Contains (newSubscription)) {
					throw new Exception ("订阅失败 : 重复订阅" + subscriber.GetType ().FullName);
				}
			} else {
				subscriptions = new List<Subscription> ();
				subscriptionsByEventType.Add (eventType, subscriptions);
			}
			subscriptions.Add (newSubscription);

			List<Type> eventTypes = null;
			if (typesBySubscriber.ContainsKey (subscriber)) {
				eventTypes = typesBySubscriber[subscriber];
			} else {
				eventTypes = new List<Type> ();
				typesBySubscriber.Add (subscriber, eventTypes);
			}
			eventTypes.Add (eventType);
		}

		public void Post (int code, object eventObject) {
			eventQueue.Enqueue (new EventObject (code, eventObject));
			if (isPosting) {
				return;
			}
			isPosting = true;
			// The finally block clears the flag even if a handler throws. Events still queued then
			// wait until the next Post drains them.
			try {
				while (eventQueue.Count > 0) {
					EventObject obj = eventQueue.Dequeue ();
					PostSingleEventForEventType (obj.Code, obj.EObject);
				}
			} finally {
				isPosting = false;
			}
		}

		/// <summary>
		/// Uses code -1, which reaches only handlers whose attribute kept the default code.
		/// </summary>
		public void Post (object eventObject) {
			Post (-1, eventObject);
		}

		/// <summary>
		/// Lookup uses the exact runtime type, so handlers taking a base class or interface are
		/// skipped. A handler runs only when its code equals the posted one; for example, Post(5,
		/// msg) reaches only methods marked with code 5.
		/// </summary>
		private void PostSingleEventForEventType (int code, object eventObject) {
			Type eventType = eventObject.GetType ();
			List<Subscription> list = null;
			if (subscriptionsByEventType.ContainsKey (eventType)) {
				// A copy, so a handler that registers or unregisters during delivery does not
				// change the list under this loop.
				list = new List<Subscription> (subscriptionsByEventType[eventType]);
			}
			if (list != null && list.Count > 0) {
				int size = list.Count;
				for (int i = 0; i < size; i++) {
					Subscription subscription = list[i];
					int subscriptionCode = subscription.SubscriberMethod.Code;
					// 是否代码一致
					if (code == subscriptionCode) {
						InvokeSubscriber (subscription, eventObject);
					}
				}
			}
		}

		private void InvokeSubscriber (Subscription subscription, object eventObject) {
			// Reflection invoke: an exception thrown by the handler surfaces wrapped in a
			// TargetInvocationException.
			subscription.SubscriberMethod.MethodInfo.Invoke (subscription.Subscriber, new object[]{ eventObject });
		}

		public void UnRegister (object subscriber) {
			lock (this) {
				if (!typesBySubscriber.ContainsKey (subscriber)) {
					return;
				}
				List<Type> subscribedTypes = typesBySubscriber[subscriber];
				if (subscribedTypes != null && subscribedTypes.Count > 0) {
					int size = subscribedTypes.Count;
					for (int i = 0; i < size; i++) {
						Type eventType = subscribedTypes[i];
						// Duplicate event types in the list just repeat a pass that then finds
						// nothing left to remove.
						UnRegisterByEventType (subscriber, eventType);
					}
					typesBySubscriber.Remove (subscriber);
				}
			}
		}

		/// <summary>
		/// Empty lists stay in the delivery map after their last subscriber leaves.
		/// </summary>
		private void UnRegisterByEventType (object subscriber, Type eventType) {
			List<Subscription> subscriptions = null;
			if (subscriptionsByEventType.ContainsKey (eventType)) {
				subscriptions = subscriptionsByEventType[eventType];
			}
			if (subscriptions != null && subscriptions.Count > 0) {
				int size = subscriptions.Count;
				for (int i = 0; i < size; i++) {
					Subscription subscription = subscriptions[i];
					if (subscription.Subscriber == subscriber) {
						subscriptions.Remove (subscription);
						// Stepping back keeps the index on the element that shifted into the
						// removed slot. For example, with [A,B,A] and subscriber A, removal gives
						// [B,A] then [B], and B is never skipped.
						i--;
						size--;
					}
				}
			}
		}

	}
}
