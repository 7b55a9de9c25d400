// The game keeps static state (GameApplication's guard, SocketManager, EventBus, GameDataManager), so tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
