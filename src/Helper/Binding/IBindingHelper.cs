/*
 * Change-notification contract that also exposes OnPropertyChanged taking a sender and event
 * arguments.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Alrato.Telamon.Framework.General.Helper.Binding
{
    public interface IBindingHelper : INotifyPropertyChanged
    {
        void OnPropertyChanged(Object sender, PropertyChangedEventArgs args);
    }
}
