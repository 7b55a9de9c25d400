/*
 * Base class for presenters: OnStart registers this instance with the default EventBus and
 * OnDestroy unregisters it, so the two calls come in pairs.
 */
using MELVANIA.Event;

public abstract class BasePresenter {

	protected BasePresenter () {
	}

	/// <summary>
	/// 注册事件.
	/// </summary>
	public virtual void OnStart () {
		EventBus.GetDefault().Register(this);
	}

	/// <summary>
	/// 注销事件.
	/// </summary>
	public virtual void OnDestroy () {
		EventBus.GetDefault().UnRegister(this);
	}
}
