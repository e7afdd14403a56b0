/*
 * Wraps a parameterless action as a WPF ICommand; WPF's CommandManager RequerySuggested event
 * drives re-evaluation of CanExecute, and Execute ignores its parameter.
 */
using System;
using System.Windows.Input;
namespace MiroVel.Model {
  public class Command:ICommand {
    private readonly Action _execute;
    private readonly Predicate <object> _canExecute;
    public Command (Action execute,Predicate <object> canExecute=null) {
      _execute = execute ?? throw new NullReferenceException ("execute");
      // Without a predicate the command is always executable.
      _canExecute = canExecute??(_=>true);
    }
    public event EventHandler CanExecuteChanged {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }
    public bool CanExecute (object parameter=null) => _canExecute?.Invoke (parameter)??true;
    public void Execute (object parameter) => _execute ();
  }
}
