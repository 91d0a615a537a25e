/*
 * Checks the rules that need no browser or server: how the install and remove wizard states step
 * and end, how validation results merge, that the message bus delivers by exact type until a
 * target is unsubscribed, and how the message panel trims long lists.
 */
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Tasks;
using GalmeTec.GoogleWorkspace.UI.Views.Message;
using Xunit;
using Install = GalmeTec.GoogleWorkspace.UI.Views.Install;
using Remove = GalmeTec.GoogleWorkspace.UI.Views.Remove;

namespace GalmeTec.GoogleWorkspace.Tests;

public class RulesTests
{
    [Fact]
    public void Install_state_needs_a_region_and_ends_by_the_finished_status()
    {
        // A new install state sits at Settings; without a region NextIfValid returns an error
        // keyed "Region" and does not move.
        var state = new Install.WizardState();
        var result = state.NextIfValid();
        Assert.Equal("Choose the GalmeTec region.", result.GetError("Region"));
        Assert.Equal(Install.WizardStep.Settings, state.Current);

        state.Parameters.Region = new GalmeTecRegion { Code = "EU" };
        Assert.True(state.NextIfValid().IsValid);
        Assert.Equal(Install.WizardStep.InProgress, state.Next());
        state.FinishedStatus = OperationStatus.Success;
        Assert.Equal(Install.WizardStep.FinishedSuccess, state.Next());
        // Once finished, Next keeps returning the same final step.
        Assert.Equal(Install.WizardStep.FinishedSuccess, state.Next());

        // Any status other than Success, here Cancelled, ends in FinishedFailure.
        var failed = new Install.WizardState { Current = Install.WizardStep.InProgress, FinishedStatus = OperationStatus.Cancelled };
        Assert.Equal(Install.WizardStep.FinishedFailure, failed.Next());
    }

    [Fact]
    public void Remove_state_ends_by_the_finished_status()
    {
        var state = new Remove.WizardState();
        Assert.Equal(Remove.WizardStep.InProgress, state.Next());
        state.FinishedStatus = OperationStatus.Success;
        Assert.Equal(Remove.WizardStep.FinishedSuccess, state.Next());
        Assert.Equal(Remove.WizardStep.FinishedSuccess, state.Next());

        var failed = new Remove.WizardState { Current = Remove.WizardStep.InProgress, FinishedStatus = OperationStatus.Failure };
        Assert.Equal(Remove.WizardStep.FinishedFailure, failed.Next());
    }

    [Fact]
    public void First_message_for_a_property_wins()
    {
        var result = new ValidationResult();
        result.AddError("Region", "first");
        var other = new ValidationResult();
        other.AddError("Region", "second");
        // Merging keeps the error already held for "Region", so only "first" remains.
        result.Add(other);
        Assert.Equal(new List<string> { "first" }, result.GetErrors());
    }

    [Fact]
    public void Bus_delivers_by_exact_type_until_unsubscribed()
    {
        var bus = new MessageBus();
        var received = new List<MessageBase>();
        var subscriber = new Subscriber(received);
        bus.Subscribe<GoNext>(subscriber.Receive);
        // The MessageBase handler never fires for GoNext, so received stays at one item: delivery
        // goes by the exact published type.
        bus.Subscribe<MessageBase>(subscriber.Receive);
        bus.Subscribe<GoPrevious>(ReceiveStatic);

        bus.Publish<GoNext>();
        bus.Publish<GoPrevious>();
        Assert.Single(received);
        Assert.IsType<GoNext>(received[0]);
        Assert.Equal(1, _staticReceived);

        // Unsubscribing by the target object removes its GoNext handler, so the next publish adds
        // nothing.
        bus.Unsubscribe(subscriber);
        bus.Publish<GoNext>();
        Assert.Single(received);
    }

    [Fact]
    public void Message_panel_shows_the_first_three_and_an_ellipsis()
    {
        // Lines are joined with "\n", and a fourth line or more is replaced by a single "..."
        // line.
        Assert.Equal("1\n2\n3\n...", MessagePanelPresenter.Format(new List<string> { "1", "2", "3", "4", "5" }));
        Assert.Equal("1\n2\n3", MessagePanelPresenter.Format(new List<string> { "1", "2", "3" }));
    }

    /// <summary>
    /// Static because a static method has no instance; the test that reads it expects exactly one
    /// call.
    /// </summary>
    private static int _staticReceived;

    private static void ReceiveStatic(GoPrevious message) => _staticReceived++;

    private class Subscriber(List<MessageBase> received)
    {
        public void Receive(MessageBase message) => received.Add(message);
    }
}
