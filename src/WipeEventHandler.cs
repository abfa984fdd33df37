public delegate void WipeEventHandler(eSwipeDirection direction);
