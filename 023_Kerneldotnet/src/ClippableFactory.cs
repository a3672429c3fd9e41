/*
 * Creates clippable objects from string keys through one shared factory instance. Each key maps to
 * a FactoryItem<T>, which builds a fresh T with its parameterless constructor. The private
 * constructor registers three keys when the static field is initialized.
 */
using Kernel.dotnet.Framework;
using System;
using System.Collections.Generic;
using Kernel.dotnet;

namespace Kernel.dotnet
{
  public abstract class IFactoryItem
  {
    public abstract IClippable Create();
  }

  public class FactoryItem<T> : IFactoryItem where T : IClippable, new()
  {
    public override IClippable Create()
    {
      return new T();
    }
  }

  public class ClippableFactory
  {
    private static readonly ClippableFactory m_instance = new ClippableFactory();

    private Dictionary<String, IFactoryItem> m_map;

    public static ClippableFactory GetInstance()
    {
      if (m_instance == null)
      {
        var dummy = new ClippableFactory();
      }
      return m_instance;
    }

    public IClippable Create(String key)
    {
      // An unknown key yields null rather than throwing, so callers must check the result.
      if (m_map.ContainsKey(key))
      {
        return m_map[key].Create();
      }
      return null;
    }

    public void Register(String key, IFactoryItem obj)
    {
      // A repeated key is ignored, so the first registration for a key wins.
      if (!m_map.ContainsKey(key))
      {
        m_map.Add(key, obj);
      }
    }

    private ClippableFactory(ClippableFactory obj)
    {
      throw new InvalidOperationException("singleton cannot be copy-constructed");
    }


    private ClippableFactory()
    {
      m_map = new Dictionary<String, IFactoryItem>();

      Register("EdgeTypeReferencePtr", new FactoryItem<EdgeTypeReferencePtr>());
      Register("NodeTypeReferencePtr", new FactoryItem<NodeTypeReferencePtr>());
      Register("InfillTypeReferencePtr", new FactoryItem<InfillTypeReferencePtr>());
    }
  }
}
