/*
 * Defines event visibility values and an events client. The client fetches all events, or one
 * event by id, from a chosen data source and reports the status through callbacks. It also
 * increments an event by an unsigned step count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BroadcastDelegate = System.Action<GooglePlayGames.BasicApi.Multiplayer.Invitation, bool>;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2,
    }

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
