using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using AbSettings;
using RegistryCleaner.Utils;
using FolderVisualizer.MVVMHelper;

namespace RegistryCleaner.Utils
{
  public class ViewModelSettingsKeeperBase : ViewModelBase
  {
    //update Setting when invoking property changed. also invokes notify property changed throug property name at end!!
    public void InvokeSkPropertyChanged(string value, [CallerMemberName] string propertyName = null)
    {
      try
      {
        PropertyInfo propertyInfo = GetType().GetProperty(propertyName);

        // The setting is stored only when the property's declared type matches the overload;
        // change notification is raised either way.
        if (propertyInfo.PropertyType == typeof(string))
        {
          G.Sk.SetEntry(propertyName, value);
        }

        // The cast to string throws for non-string properties, and that exception is sent to
        // ReportBug.
        G.log((string)propertyInfo.GetValue(this, null));
        base.InvokePropertyChanged(propertyName);
      }
      catch (Exception e)
      {
        C.ReportBug(e);
      }
    }

    public void InvokeSkPropertyChanged(bool value, [CallerMemberName] string propertyName = null)
    {
      try
      {
        PropertyInfo propertyInfo = GetType().GetProperty(propertyName);

        if (propertyInfo.PropertyType == typeof(bool))
        {
          G.Sk.SetEntry(propertyName, value);
        }
        base.InvokePropertyChanged(propertyName);
      }
      catch (Exception e)
      {
        C.ReportBug(e);
      }
    }

    public void InvokeSkPropertyChanged(int value, [CallerMemberName] string propertyName = null)
    {
      try
      {
        PropertyInfo propertyInfo = GetType().GetProperty(propertyName);

        if (propertyInfo.PropertyType == typeof(int))
        {
          G.Sk.SetEntry(propertyName, value);
        }
        base.InvokePropertyChanged(propertyName);
      }
      catch (Exception e)
      {
        C.ReportBug(e);
      }
    }

    // The typed overloads take the property's name from the compiler; only GetSkValue() looks it up
    // on the stack, so neither method may be inlined.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetPropertyName()
    {
      // Frame 2 skips this method and GetSkValue(), landing on the property accessor that called it.
      StackFrame stackFrame = new StackFrame(2);
      // Removing four characters strips the "set_" or "get_" accessor prefix, so "set_Language"
      // gives "Language". GetSkValue() must be called directly from a property accessor.
      return stackFrame.GetMethod().Name.Remove(0, 4); //settings methodName always is set foo on Settingspropertyname
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object GetSkValue()
    {
      // An unstored setting comes back as the empty string.
      return G.Sk.GetValue(GetPropertyName(), string.Empty);
    }

    public string GetSkValue(string defaultValue, [CallerMemberName] string propertyName = null)
    {
      return G.Sk.GetValue(propertyName, defaultValue);
    }

    public bool GetSkValue(bool defaultValue, [CallerMemberName] string propertyName = null)
    {
      return G.Sk.GetValue(propertyName, defaultValue);
    }

    public int GetSkValue(int defaultValue, [CallerMemberName] string propertyName = null)
    {
      return G.Sk.GetValue(propertyName, defaultValue);
    }
  }
}
