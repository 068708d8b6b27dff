/*
 * Checks EventObject's bookkeeping. A handler bound twice under one name runs once per Fire. A
 * handler that unbinds itself mid-fire still gets that event, and the others still run. Fire
 * returns false for an unbound name and stamps the sender on a delivered event.
 */
using System.Collections.Generic;
using Game.Core;
using Xunit;

namespace Game.Tests
{
    public class EventObjectTests
    {
        [Fact]
        public void HandlerIsBoundOnceAndRunsOncePerFire()
        {
            EventObject obj = new EventObject();
            int calls = 0;
            EventObjectHandler handler = evt => calls++;

            Assert.True(obj.Bind("e", handler));
            // The repeated Bind is refused, which is why calls ends at 1 rather than 2.
            Assert.False(obj.Bind("e", handler));
            Assert.True(obj.Fire(new BaseEvent("e")));
            Assert.Equal(1, calls);
        }

        [Fact]
        public void HandlerUnbindingItselfDuringFireStillGetsThatEvent()
        {
            EventObject obj = new EventObject();
            List<string> seen = new List<string>();
            // Declared as null first so the lambda can refer to itself when unbinding.
            EventObjectHandler first = null;
            first = evt => { seen.Add("first"); obj.UnBind("e", first); };
            obj.Bind("e", first);
            obj.Bind("e", evt => seen.Add("second"));

            obj.Fire(new BaseEvent("e"));
            obj.Fire(new BaseEvent("e"));

            // "first" appears once and "second" twice, so unbinding during the first Fire affected
            // only the next one.
            Assert.Equal(new[] { "first", "second", "second" }, seen);
        }

        [Fact]
        public void FireOfNeverBoundNameReturnsFalseAndSetsSender()
        {
            EventObject obj = new EventObject();
            BaseEvent evt = new BaseEvent("e");
            obj.Bind("e", e => { });

            Assert.False(obj.Fire(new BaseEvent("never")));
            Assert.True(obj.Fire(evt));
            Assert.Same(obj, evt.sender);
        }
    }
}
