using System;
using System.Collections.Generic;
using System.IO;
using JalmeVik;
using Tweener;
using Xunit;

namespace Tests.Engine
{
    // Tween's list is shared with TweenerTests.
    [Collection("Tween")]
    public class LogicTests
    {
        public enum ProbeState { Idle, Attacking }

        // The object that the actions act on, by member name.
        public class Probe
        {
            public List<string> Calls = new List<string>();
            public float Speed { get; set; }
            public float Value { get; set; }
            public ProbeState State;
            public bool done;
            public sbyte Branch;
            private int m_polls;

            public void Mark(string text) { Calls.Add(text); }
            public void Fire(float angle, float speed) { Calls.Add("Fire " + angle + " " + speed); }
            public bool ReadyAfterThree() { return ++m_polls >= 3; }
            public sbyte PickBranch() { return Branch; }
            public void Run(LogicSet logicSet) { logicSet.Execute(); }
            public void RunIgnoringParent(LogicSet logicSet)
            {
                using (new NetScope<IgnoreParent>())
                    logicSet.Execute();
            }
        }

        // Logs its start and end with the frame number and ends after the given number of updates (0: at once).
        private class StepAction : LogicAction
        {
            private readonly List<string> m_log;
            private readonly Func<int> m_frame;
            private readonly string m_label;
            private readonly int m_updates;
            private int m_count;

            public StepAction(List<string> log, Func<int> frame, string label, int updates) : base("Step")
            {
                m_log = log;
                m_frame = frame;
                m_label = label;
                m_updates = updates;
            }

            protected override void Execute()
            {
                m_log.Add(m_label + " start " + m_frame());
                m_count = 0;
                if (m_updates == 0)
                    End();
            }

            public override void Update(float elapsedSeconds)
            {
                if (++m_count >= m_updates)
                    End();
            }

            private void End()
            {
                m_log.Add(m_label + " end " + m_frame());
                ExecuteNext();
            }

            public override object Clone() { return new StepAction(m_log, m_frame, m_label, m_updates); }
        }

        // Completes at once where it is allowed to: only the network authority decides.
        private class MasterStepAction : LogicAction, MNetUpdateMaster
        {
            public MasterStepAction() : base("Master Step") { }
            protected override void Execute() { ExecuteNext(); }
            public override object Clone() { return new MasterStepAction(); }
        }

        private static LogicSet Build(string name, params LogicAction[] actions)
        {
            LogicSet logicSet = new LogicSet(name);
            LogicSet.Begin(logicSet);
            foreach (LogicAction action in actions)
                LogicSet.Add(action);
            LogicSet.End();
            return logicSet;
        }

        [Fact]
        public void Serial_actions_wait_and_parallel_ones_let_the_next_start_in_the_same_frame()
        {
            List<string> log = new List<string>();
            int frame = 0;
            Func<int> clock = () => frame;
            LogicSet logicSet = new LogicSet("order");
            LogicSet.Begin(logicSet);
            LogicSet.Add(new StepAction(log, clock, "A", 1), SequenceType.Serial);
            LogicSet.Add(new StepAction(log, clock, "B", 1), SequenceType.Parallel);
            LogicSet.Add(new StepAction(log, clock, "C", 0));
            LogicSet.Add(new StepAction(log, clock, "D", 1));
            LogicSet.End();

            logicSet.Execute();
            for (frame = 1; frame <= 2; frame++)
                logicSet.Update(1 / 60f);

            Assert.Equal(new[] { "A start 0", "A end 1", "B start 1", "C start 1", "C end 1", "D start 1", "B end 2", "D end 2" }, log);
            Assert.False(logicSet.IsActive);
            Assert.True(logicSet.isComplete);
            Assert.True(new LogicSet("empty").isComplete);
        }

        [Fact]
        public void A_delay_waits_its_time_or_the_time_set_on_it()
        {
            Probe probe = new Probe();
            DelayAction delay = new DelayAction(0.5f);
            LogicSet logicSet = Build("delay", delay, new RunFunctionAction(probe, "Mark", "after"));

            logicSet.Execute();
            logicSet.Update(0.25f);
            Assert.Empty(probe.Calls);
            logicSet.Update(0.25f);
            Assert.Equal(new[] { "after" }, probe.Calls);

            delay.delayCounter = 1;
            logicSet.Execute();
            logicSet.Update(0.5f);
            Assert.Single(probe.Calls);
            logicSet.Update(0.5f);
            Assert.Equal(2, probe.Calls.Count);
        }

        [Fact]
        public void Actions_change_members_call_methods_and_wait_for_values_on_a_real_object()
        {
            Probe probe = new Probe();
            LogicSet logicSet = Build("members",
                new ChangePropertyAction(probe, "Speed", 3),
                new ChangePropertyAction(probe, "State", ProbeState.Attacking),
                new RunFunctionAction(probe, "Fire", 45, 2f),
                new RunFunctionUntilTrueAction(probe, "ReadyAfterThree"),
                new PropertyValueReachedAction(probe, "done", Convert.ToSingle(true)),
                new ChangePropertyByRefAction(probe, "Value", probe, "Speed"));

            logicSet.Execute();
            Assert.Equal(3f, probe.Speed);
            Assert.Equal(ProbeState.Attacking, probe.State);
            Assert.Equal(new[] { "Fire 45 2" }, probe.Calls);

            logicSet.Update(0.1f);
            logicSet.Update(0.1f);
            logicSet.Update(0.1f);
            Assert.True(logicSet.IsActive);
            Assert.IsType<PropertyValueReachedAction>(logicSet.ActiveLogicAction);

            probe.done = true;
            logicSet.Update(0.1f);
            Assert.Equal(3f, probe.Value);
            Assert.False(logicSet.IsActive);
        }

        [Fact]
        public void A_wrong_member_name_or_argument_is_reported_with_the_member_and_the_type()
        {
            Probe probe = new Probe();

            Exception property = Assert.ThrowsAny<MissingMemberException>(() => Build("p", new ChangePropertyAction(probe, "Sped", 1)).Execute());
            Exception method = Assert.ThrowsAny<MissingMemberException>(() => Build("m", new RunFunctionAction(probe, "Fier")).Execute());
            Exception arguments = Assert.ThrowsAny<MissingMemberException>(() => Build("a", new RunFunctionAction(probe, "Fire", "left")).Execute());

            Assert.Contains("Sped", property.Message);
            Assert.Contains("Probe", property.Message);
            Assert.Contains("Fier", method.Message);
            Assert.Contains("Probe", method.Message);
            Assert.Contains("Fire", arguments.Message);
        }

        [Fact]
        public void A_logic_block_picks_by_weight_leaves_out_sets_on_cooldown_and_stops_its_active_set()
        {
            Probe probe = new Probe();
            LogicSet a = Build("a", new RunFunctionAction(probe, "Mark", "a"), new DelayAction(1));
            LogicSet b = Build("b", new RunFunctionAction(probe, "Mark", "b"), new DelayAction(1));
            a.Tag = "Tag_A";
            b.Tag = "Tag_B";
            LogicBlock block = new LogicBlock(cs.Blit.RNG.get(991));
            block.AddLogicSet(a, b);

            for (int i = 0; i < 20; i++)
                block.Execute(null, 0, 100);
            Assert.All(probe.Calls, call => Assert.Equal("b", call));

            Dictionary<string, float> cooldowns = new Dictionary<string, float> { { "Tag_B", 5 } };
            for (int i = 0; i < 20; i++)
                block.Execute(cooldowns, 50, 50);
            Assert.Equal(20, probe.Calls.FindAll(call => call == "a").Count);

            Assert.True(block.IsActive);
            block.Stop();
            Assert.False(block.IsActive);

            cooldowns["Tag_A"] = 5;
            block.CalculateActiveLS(cooldowns, 50, 50);
            Assert.Null(block.ActiveLS);
        }

        [Fact]
        public void A_logic_block_runs_its_own_copies_of_the_sets_given_to_it()
        {
            Probe probe = new Probe();
            LogicSet original = Build("original", new DelayAction(1), new RunFunctionAction(probe, "Mark", "done"));
            LogicBlock first = new LogicBlock(cs.Blit.RNG.get(992));
            LogicBlock second = new LogicBlock(cs.Blit.RNG.get(993));
            first.AddLogicSet(original);
            second.AddLogicSet(original);
            original.Dispose();

            first.Execute(null, 100);
            first.Update(0.5f);
            second.Execute(null, 100);
            first.Update(0.5f);
            second.Update(0.5f);
            Assert.Single(probe.Calls);
            Assert.False(first.IsActive);
            Assert.True(second.IsActive);

            second.Update(0.5f);
            Assert.Equal(2, probe.Calls.Count);
        }

        [Fact]
        public void Run_logic_set_and_if_else_actions_wait_for_the_set_they_run()
        {
            Probe probe = new Probe { Branch = 1 };
            LogicSet ifSet = Build("if", new DelayAction(1), new RunFunctionAction(probe, "Mark", "if"));
            LogicSet elseSet = Build("else", new RunFunctionAction(probe, "Mark", "else"));
            LogicSet runSet = Build("run", new RunFunctionAction(probe, "Mark", "run"), new DelayAction(1));
            LogicSet logicSet = Build("main", new IfElseAction(probe, "PickBranch", ifSet, elseSet), new RunLogicSetAction(runSet));

            logicSet.Execute();
            Assert.Empty(probe.Calls);
            logicSet.Update(1);
            Assert.Equal(new[] { "if", "run" }, probe.Calls);
            Assert.True(logicSet.IsActive);
            logicSet.Update(1);
            Assert.True(logicSet.isComplete);

            probe.Branch = 0;
            logicSet.Execute();
            Assert.Equal(new[] { "if", "run", "else", "run" }, probe.Calls);
        }

        [Fact]
        public void Go_to_anchor_loops_until_the_set_is_completed_from_outside()
        {
            Probe probe = new Probe();
            AnchorAction anchor = new AnchorAction();
            LogicSet logicSet = Build("loop", anchor, new RunFunctionAction(probe, "Mark", "tick"), new DelayAction(1), new GoToAnchorAction(anchor));

            logicSet.Execute();
            logicSet.Update(1);
            logicSet.Update(1);
            Assert.Equal(3, probe.Calls.Count);
            Assert.True(logicSet.IsActive);

            logicSet.ExecuteComplete();
            logicSet.Update(1);
            Assert.Equal(3, probe.Calls.Count);
            Assert.True(logicSet.isComplete);
        }

        [Fact]
        public void A_set_run_by_an_action_stops_with_that_set_unless_run_ignoring_the_parent()
        {
            Probe probe = new Probe();
            LogicSet child = Build("child", new DelayAction(5));
            LogicSet independent = Build("independent", new DelayAction(5));
            LogicSet parent = Build("parent", new RunFunctionAction(probe, "Run", child),
                                    new RunFunctionAction(probe, "RunIgnoringParent", independent), new DelayAction(5));

            parent.Execute();
            Assert.True(child.IsActive);
            Assert.True(independent.IsActive);

            parent.Stop();
            Assert.False(child.IsActive);
            Assert.True(independent.IsActive);
        }

        [Fact]
        public void A_networked_set_runs_on_a_peer_without_authority_only_when_forced_and_waits_there_for_the_authority()
        {
            Probe probe = new Probe();
            bool authority = false;
            LogicSet logicSet;
            using (LogicSet.NetworkedScope(() => authority, () => false, null))
            {
                logicSet = Build("net", new RunFunctionAction(probe, "Mark", "start"), new MasterStepAction(), new RunFunctionAction(probe, "Mark", "end"));
            }

            logicSet.Execute();
            Assert.Empty(probe.Calls);

            logicSet.ForceExecute();
            Assert.Equal(new[] { "start" }, probe.Calls);
            Assert.IsType<MasterStepAction>(logicSet.ActiveLogicAction);

            MemoryStream next = new MemoryStream();
            new BinaryWriter(next).Write((ushort)1);
            next.Position = 0;
            LogicSet.NetExecute(logicSet, 1, new BinaryReader(next));
            Assert.Equal(new[] { "start", "end" }, probe.Calls);
            Assert.True(logicSet.isComplete);

            authority = true;
            logicSet.Execute();
            Assert.Equal(4, probe.Calls.Count);
            Assert.True(logicSet.isComplete);
        }

        [Fact]
        public void A_networked_set_run_by_the_authoritys_message_still_waits_there_for_the_authoritys_next()
        {
            Probe probe = new Probe();
            LogicSet logicSet;
            using (LogicSet.NetworkedScope(() => false, () => false, null))
            {
                logicSet = Build("net", new RunFunctionAction(probe, "Mark", "start"), new MasterStepAction(), new RunFunctionAction(probe, "Mark", "end"));
            }

            LogicSet.NetExecute(logicSet, 0, new BinaryReader(new MemoryStream()));
            Assert.Equal(new[] { "start" }, probe.Calls);
            Assert.IsType<MasterStepAction>(logicSet.ActiveLogicAction);

            MemoryStream next = new MemoryStream();
            new BinaryWriter(next).Write((ushort)1);
            next.Position = 0;
            LogicSet.NetExecute(logicSet, 1, new BinaryReader(next));
            Assert.Equal(new[] { "start", "end" }, probe.Calls);
            Assert.True(logicSet.isComplete);
        }

        [Fact]
        public void Net_scopes_are_open_only_inside_their_using_and_uninterruptible_lasts_until_the_set_completes()
        {
            Assert.False(NetScope<Forced>.status);
            using (new NetScope<Forced>())
            {
                using (new NetScope<Forced>())
                    Assert.True(NetScope<Forced>.status);
                Assert.True(NetScope<Forced>.status);
                Assert.False(NetScope<IgnoreParent>.status);
            }
            Assert.False(NetScope<Forced>.status);

            LogicSet logicSet = Build("dying", new DelayAction(1));
            using (new NetScope<Uninterruptible>())
                logicSet.Execute();
            Assert.True(logicSet.uninterruptible);
            logicSet.Update(1);
            Assert.False(logicSet.uninterruptible);
        }

        [Fact]
        public void A_tween_property_action_completes_when_its_tween_ends()
        {
            Probe probe = new Probe();
            LogicSet logicSet = Build("tween", new TweenPropertyAction(probe, 1, Tween.EaseNone, true, "Value", 10f),
                                      new RunFunctionAction(probe, "Mark", "after"));

            logicSet.Execute();
            Tween.Update(0.5f);
            logicSet.Update(0.5f);
            Assert.Equal(5f, probe.Value, 3);
            Assert.Empty(probe.Calls);

            Tween.Update(0.5f);
            logicSet.Update(0.5f);
            Assert.Equal(10f, probe.Value);
            Assert.Equal(new[] { "after" }, probe.Calls);
        }
    }
}
