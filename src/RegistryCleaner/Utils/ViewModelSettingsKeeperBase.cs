using System;
using System.Diagnostics;
using System.Reflection;
using AbSettings;
using RegistryCleaner.Utils;
using FolderVisualizer.MVVMHelper;

namespace RegistryCleaner.Utils
{
  public class ViewModelSettingsKeeperBase : ViewModelBase
  {
    //update Setting when invoking property changed. also invokes notify property changed throug property name at end!!
    public void InvokeSkPropertyChanged(string value)
    {
      try
      {
        string propertyName = GetPropertyName();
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

    public void InvokeSkPropertyChanged(bool value)
    {
      try
      {
        string propertyName = GetPropertyName();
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

    public void InvokeSkPropertyChanged(int value)
    {
      try
      {
        string propertyName = GetPropertyName();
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

    public string GetPropertyName()
    {
      // Frame 2 skips this method and the InvokeSkPropertyChanged or GetSkValue overload, landing
      // on the property accessor that called it.
      StackFrame stackFrame = new StackFrame(2);
      // Removing four characters strips the "set_" or "get_" accessor prefix, so "set_Language"
      // gives "Language". These helpers must be called directly from a property accessor.
      return stackFrame.GetMethod().Name.Remove(0, 4); //settings methodName always is set foo on Settingspropertyname
    }

    public object GetSkValue()
    {
      // An unstored setting comes back as the empty string.
      return G.Sk.GetValue(GetPropertyName(), string.Empty);
    }

    public string GetSkValue(string defaultValue)
    {
      return G.Sk.GetValue(GetPropertyName(), defaultValue);
    }

    public bool GetSkValue(bool defaultValue)
    {
      return G.Sk.GetValue(GetPropertyName(), defaultValue);
    }

    public int GetSkValue(int defaultValue)
    {
      return G.Sk.GetValue(GetPropertyName(), defaultValue);
    }
  }
}
