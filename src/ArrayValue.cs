using System;
using System.Collections;
using System.Text;

namespace BelneVel.KRLDom
{
	/// <summary>
  /// Summary description for ArrayValue.
	/// </summary>
	public class ArrayValue : ADSValue, IList, ICollection, IEnumerable
	{

    #region Collectionwrapper

    /// <summary>
    /// property wraps the list so we can expand it on demand
    /// </summary>
    protected ArrayList InnerList
    {
      // Created lazily so that an empty array allocates no list until something reads or adds to
      // it.
      get
      {
        if (list == null)
        {
          list = new ArrayList();
        }
        return list;
      }
    }
    ArrayList list;
    private string _elementType;

    /// <summary>
    /// property wraps 'this'
    /// </summary>
    protected IList List
    {
      get
      {
        // Casting to IList routes calls through the explicit interface members below, so the
        // validation and hook methods run.
        return (IList)this;
      }
    }

    #region constructor

    /// <summary>
    /// The element type is taken from the first element added; an empty source leaves KRLType null.
    /// </summary>
    public ArrayValue(ArrayValue value, ADSVariable parent) : base(parent)
    {
      // Throws ArgumentException if the source mixes KRL types.
      this.AddRange(value);
    }
    
    /// <summary>
    /// The value array must not be null; a null element fails in Add when its KRLType is read.
    /// </summary>
    public ArrayValue(ADSValue[] value, ADSVariable parent) : base(parent)
    {
      this.AddRange(value);
    }
    
    #endregion
    
    #region Properties

    public override bool IsArray
    {
      get {
        return true;
      }
    }

    /// <summary>
    /// Returns the live inner list, so changes made through it skip the type check in Add.
    /// </summary>
    public override object Value
    {
      get {
        return this.InnerList;
      }
    }
    
    /// <summary>
    /// Null until the first element is added; it is not reset by Clear or by removing elements.
    /// </summary>
    public override string KRLType
    {
      get {
        return _elementType;
      }
    }

    #endregion
    
    #region object overrides
    
    public override string ToString()
    {
      StringBuilder b = new StringBuilder();
      
      // Each element goes on its own line with CRLF, so a three-element array ends with a trailing
      // CRLF.
      foreach(ADSValue item in this.InnerList)
      {
        b.Append(item.ToString());
        b.Append("\r\n");  
      }
      return b.ToString();
    }

    /// <summary>
    /// Elements are separated by single spaces and the text ends with one trailing space.
    /// </summary>
    public override string ToADSString()
    {
      StringBuilder b = new StringBuilder();
      
      foreach(ADSValue item in this.InnerList)
      {
        b.Append(item.ToADSString());
        b.Append(" ");  
      }
      return b.ToString();
    }
    
    #endregion
    
    #region ICollection Members
    
    void System.Collections.ICollection.CopyTo(Array array, int index)
    {
      this.InnerList.CopyTo(array, index);
    }

    bool System.Collections.ICollection.IsSynchronized
    {
      get {
        return this.InnerList.IsSynchronized;
      }
    }

    public int Count
    {
      get
      {
      	// Reads the field directly so counting an empty array does not create the list.
      	if (list != null)
      	{
      		return list.Count;
      	}else{
      		return 0;
      	}
      }
    }

    object System.Collections.ICollection.SyncRoot
    {
      get
      {
        return this.InnerList.SyncRoot;
      }
    }
    
    #endregion ICollection Members

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.InnerList.GetEnumerator();
    }

    #endregion
    
    #region Change Validation

    /// <summary>
    /// General validation for values added to or changed in the collection.
    /// </summary>
    /// <param name="value">Object to validate.</param>
    /// <exception cref="ArgumentNullException">value is a null reference.</exception>
    protected virtual void OnValidate(object value)
    {
      // Every add, insert, set and remove path calls this first, so null never enters the list.
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }
    }

    /// <summary>
    /// Performs additional custom processes before removing a value from the collection.
    /// </summary>
    /// <param name="index">Zero-based index at which value should be removed.</param>
    /// <param name="value">Value to remove from the collection.</param>
    protected virtual void OnRemove(int index, object value)
    {
    }
    
    /// <summary>
    /// Performs additional custom processes after removing a value from the collection.
    /// </summary>
    /// <param name="index">Zero-based index at which value can be found.</param>
    /// <param name="value">Value to remove from the collection.</param>
    protected virtual void OnRemoveComplete(int index, object value)
    {
    }
    
    /// <summary>
    /// Performs additional custom processes before clearing the contents of the collection.
    /// </summary>
    protected virtual void OnClear()
    {
    }
    
    /// <summary>
    /// Performs additional custom processes after clearing the contents of the collection.
    /// </summary>
    protected virtual void OnClearComplete()
    {
    }
    
    /// <summary>
    /// Performs additional custom processes before inserting a new value into the collection.
    /// </summary>
    /// <param name="index">Zero-based index at which to insert value.</param>
    /// <param name="value">New value of the element at index.</param>
    protected virtual void OnInsert(int index, object value)
    {
    }
    
    /// <summary>
    /// Performs additional custom processes after inserting a new element into the collection.
    /// </summary>
    /// <param name="index">Zero-based index at which to insert value.</param>
    /// <param name="value">Value of the new element at index.</param>
    protected virtual void OnInsertComplete(int index, object value)
    {
    }
    
    /// <summary>
    /// Performs additional custom processes before setting a value in the collection.
    /// </summary>
    /// <param name="index">Zero-based index at which oldValue can be found.</param>
    /// <param name="oldValue">Value to replace with newValue.</param>
    /// <param name="newValue">New value for the element at index.</param>
    protected virtual void OnSet(int index, object oldValue, object newValue)
    {
    }
    
    /// <summary>
    /// Performs additional custom processes after setting a value in the collection.
    /// </summary>
    /// <param name="index">Zero-based index at which oldValue can be found.</param>
    /// <param name="oldValue">Value to replace with newValue.</param>
    /// <param name="newValue">New value for the element at index.</param>
    protected virtual void OnSetComplete(int index, object oldValue, object newValue)
    {
    }

    #endregion
    
    #region CustomCollection Forwards
    
    /// <summary>
		/// Removes the element at the specified index of the <see cref="ArrayValue"/>.
    /// </summary>
    /// <param name="index">The zero-based index of the element to remove.</param>
    /// <exception cref="ArgumentOutOfRangeException"> index is less than zero.<br />-or-<br /> index is equal to or greater than <see cref="Count"/>.</exception>
    public void RemoveAt(int index)
    {
      // A valid index is 0 to Count - 1.
      if (index < 0 || index >= this.InnerList.Count)
      {
        throw new ArgumentOutOfRangeException("ArgumentOutOfRange_Index");
      }
      object value = this.InnerList[index];
      // The element being removed is validated too, which throws only if a null got in through the
      // list that Value returns.
      OnValidate(value);
      OnRemove(index, value);
      this.InnerList.RemoveAt(index);
      OnRemoveComplete(index, value);
    }

    /// <summary>
    /// See <see cref="IList.Insert"/>.
    /// </summary>
    void System.Collections.IList.Insert(int index, object value)
    {
      // An index equal to Count is allowed and appends at the end.
      if (index < 0 || index > this.InnerList.Count)
      {
        throw new ArgumentOutOfRangeException("ArgumentOutOfRange_Index");
      }
      OnValidate(value);
      OnInsert(index, value);
      this.InnerList.Insert(index, value);
      try
      {
        // If the after-insert hook throws, the insertion is undone so the list stays as it was.
        OnInsertComplete(index, value);
      }
      catch (Exception)
      {
        // If we get an exception here, the value has been inserted, 
        // so reverse out the operation and rethrow the exception
        this.InnerList.RemoveAt(index);
        throw;
      }
    }

    /// <summary>
    /// See <see cref="IList.Remove"/>.
    /// </summary>
    void System.Collections.IList.Remove(object value)
    {
      OnValidate(value);
      // IndexOf uses Equals, so the first equal element is removed, not necessarily the same
      // object.
      int index = this.InnerList.IndexOf(value);
      if (index < 0)
      {
        // Removing a value that is not present throws instead of being ignored.
        throw new ArgumentException("Arg_RemoveArgNotFound");
      }
      OnRemove(index, value);
      this.InnerList.RemoveAt(index);
      OnRemoveComplete(index, value);
    }

    /// <summary>
    /// See <see cref="IList.Contains"/>.
    /// </summary>
    bool System.Collections.IList.Contains(object value)
    {
      return this.InnerList.Contains(value);
    }

		/// <summary>
		/// Removes all elements from the <see cref="ArrayValue"/>.
		/// </summary>
		public void Clear()
    {
      // The hooks run before and after the clear; _elementType keeps its old value.
      OnClear();
      this.InnerList.Clear();
      OnClearComplete();
    }

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a value in the <see cref="ArrayValue"/>.
		/// </summary>
		/// <param name="value">The object to locate in the List.</param>
		/// <returns>The zero-based index of the first occurrence of value within the <see cref="ArrayValue"/>, if found; otherwise, -1.</returns>
		int System.Collections.IList.IndexOf(object value)
    {
      return this.InnerList.IndexOf(value);
    }

    /// <summary>
    /// See <see cref="IList.Add"/>.
    /// </summary>
    int System.Collections.IList.Add(object value)
    {
      OnValidate(value);
      // The hook is given the index the new element will get, which is the current Count.
      OnInsert(this.InnerList.Count, value);
      int index = this.InnerList.Add(value);
      try
      {
        OnInsertComplete(index, value);
      }
      catch(Exception)
      {
        // Rolls back the append when the after-insert hook fails, then rethrows.
        this.InnerList.RemoveAt(index);
        throw;
      }
      return index;
    }
    
    /// <summary>
    /// See <see cref="IList.IsReadOnly"/>.
    /// </summary>
    bool System.Collections.IList.IsReadOnly
    {
      get {
        return this.InnerList.IsReadOnly;
      }
    }

    /// <summary>
    /// See <see cref="IList.this"/>.
    /// </summary>
    object System.Collections.IList.this[int index]
    {
      get
      {
        if (index < 0 || index >= this.InnerList.Count)
        {
          throw new ArgumentOutOfRangeException("ArgumentOutOfRange_Index");
        }
        return this.InnerList[index];
      }
      set
      {
        if (index < 0 || index >= this.InnerList.Count)
        {
          throw new ArgumentOutOfRangeException("ArgumentOutOfRange_Index");
        }
        OnValidate(value);
        object oldValue = this.InnerList[index];
        OnSet(index, oldValue, value);
        // The old value is kept so it can be put back if OnSetComplete throws.
        this.InnerList[index] = value;
        try
        {
          OnSetComplete(index, oldValue, value);
        }
        catch(Exception)
        {
          this.InnerList[index] = oldValue;
          throw;
        }
      }
    }

    bool System.Collections.IList.IsFixedSize
    {
      get {
        return this.InnerList.IsFixedSize;
      }
    }

    #endregion
    
    #region CustomCollection Typesafe Wrapper

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get or set.</param>
    /// <exception cref="ArgumentOutOfRangeException">index is less than zero.<br />-or-<br />index is equal to or greater than <see cref="Count"/>.</exception>
    /// <returns>The element at the specified index.</returns>
    public ADSValue this[int index]
    {
      get
      {
        // No range check here; ArrayList throws ArgumentOutOfRangeException itself for a bad
        // index.
        return ((ADSValue)(this.InnerList[index]));
      }
      set
      {
        // Like Add, takes only the element type of the array; IList runs the null check and the
        // hooks.
        if (value != null && value.KRLType != _elementType)
        {
          throw new ArgumentException("Invalid ADSValue Type");
        }
        this.List[index] = value;
      }
    }

    /// <summary>
    /// Appends an element to the end of the <see cref="ArrayValue"/>.
    /// </summary>
    /// <param name="value">The element to be added to the end of the <see cref="ArrayValue"/>.</param>
    /// <returns>The <see cref="ArrayValue"/> index at which the value has been added.</returns>
    /// <exception cref="ArgumentException">The KRL type of value differs from the type of the elements already present.</exception>
    public int Add(ADSValue value)
    {
      // The first element fixes the element type; every later element must report the same KRLType
      // string.
      if (List.Count == 0)
      {
        // A null value throws NullReferenceException here, before OnValidate can reject it.
        _elementType = value.KRLType;
      } else {
        // Structs compare by type name, so two untyped structs (both empty names) count as the
        // same type.
        if (_elementType != value.KRLType)
        {
          throw new ArgumentException("Invalid ADSValue Type");
        }
      }
      // Goes through IList.Add so validation and the insert hooks run.
      return this.List.Add(value);
    }
    /// <summary>
    /// Appends elements to the <see cref="ArrayValue"/>.
    /// </summary>
    /// <param name="value">The elements to be added to the end of the <see cref="ArrayValue"/>.</param>
    /// <exception cref="ArgumentException">One of the values to be added to the <see cref="ArrayValue"/> is of a different KRL type.</exception>
    public void AddRange(ADSValue[] value)
    {
      // Stops at the first element of another type; the elements before it stay added.
      for (int i = 0; i < value.Length; i++)
      {
        this.Add(value[i]);
      }
    }
    /// <summary>
    /// Appends the elements of another <see cref="ArrayValue"/> to this instance.
    /// </summary>
    /// <param name="value">The <see cref="ArrayValue"/> whose elements should be added to the end of this <see cref="ArrayValue"/>.</param>
    /// <exception cref="ArgumentException">One of the values to be added to the <see cref="ArrayValue"/> is of a different KRL type.</exception>
    public void AddRange(ArrayValue value)
    {
      // Reads value.Count on each pass, so adding an array to itself never finishes and keeps
      // growing.
      for (int i = 0; i < value.Count; i++)
      {
        this.Add(value[i]);
      }
    }

    /// <summary>
    /// Determines whether a value is in the <see cref="ArrayValue"/>.
    /// </summary>
    /// <param name="value">The value to locate in the <see cref="ArrayValue"/>.</param>
    /// <returns>true if value is found in the <see cref="ArrayValue"/>; otherwise, false.</returns>
    public bool Contains(ADSValue value)
    {
      // If value is not of type ADSValue, this will return false.
      return this.List.Contains(value);
    }
    
    /// <summary>
    /// Copies the entire <see cref="ArrayValue"/> to a compatible one-dimensional <see cref="Array"/>, starting at the specified index of the target array.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from <see cref="ArrayValue"/>. The <see cref="Array"/> must have zero-based indexing.</param>
    /// <param name="index">The zero-based index in <paramref name="array"/> at which copying begins.</param>
    /// <exception cref="ArgumentNullException">array is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">index is less than zero.</exception>
    /// <exception cref="ArgumentException">array is multidimensional.<br />-or-<br />The number of elements in the source <see cref="ArrayValue"/> is greater than the available space from index to the end of the destination array.</exception>
    /// <exception cref="InvalidCastException">The type of the source <see cref="ArrayValue"/> cannot be cast automatically to the type of the destination array.</exception>
    public void CopyTo(ADSValue[] array, int index)
    {
      this.List.CopyTo(array, index);
    }
    /// <summary>
    /// Searches for the specified <see cref="ADSValue"/> and returns the zero-based index of the first 
    /// occurrence within the entire <see cref="ArrayValue"/>.
    /// </summary>
    /// <param name="value">The <see cref="ADSValue"/> to locate in the <see cref="ArrayValue"/>.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire <see cref="ArrayValue"/>, if found; otherwise, -1.</returns>
    public int IndexOf(ADSValue value)
    {
      return this.List.IndexOf(value);
    }
    /// <summary>
    /// Inserts an element into the <see cref="ArrayValue"/> at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which value should be inserted.</param>
    /// <param name="value">The <see cref="ADSValue"/> to insert.</param>
    /// <exception cref="ArgumentOutOfRangeException">index is less than zero.<br />
    ///      -or-<br />
    ///  index is greater than <see cref="Count"/>.</exception>
    public void Insert(int index, ADSValue value)
    {
      // Skips the KRL type check that Add performs, so an element of another type can be inserted.
      this.List.Insert(index, value);
    }
    /// <summary>
    /// Returns an enumerator that can iterate through a collection.
    /// </summary>
    /// <returns>An <see cref="ADSValueEnumerator"/> that can be used to iterate through the collection.</returns>
    /// <remarks>Because the <see cref="ArrayValue"/> is a collection, it can be iterated using the foreach statement.</remarks>
    public ADSValueEnumerator GetEnumerator()
    {
      // Returned by foreach over this class, giving ADSValue items without a cast.
      return new ADSValueEnumerator(this);
    }
    /// <summary>
    /// Removes the first occurrence of a specific <see cref="ADSValue"/> from the <see cref="ArrayValue"/>.
    /// </summary>
    /// <param name="value">The <see cref="ADSValue"/> to remove from the <see cref="ArrayValue"/>.</param>
    /// <remarks>This method is an O(n) operation, where n is Count.</remarks>
    /// <exception cref="ArgumentException">The specified <see cref="ADSValue"/> was not found in the <see cref="ArrayValue"/>.</exception>
    public void Remove(ADSValue value)
    {
      // Throws ArgumentException if the value is not found.
      this.List.Remove(value);
    }
    

    #endregion

    #region enumerator
    /// <summary>
    /// Represents a type-safe enumerator over a collection.
    /// </summary>
    public class ADSValueEnumerator : IEnumerator
    {
      private IEnumerator baseEnumerator;

      public ADSValueEnumerator(ArrayValue array)
      {
        // Enumerates the inner list, so changing the array during enumeration makes MoveNext
        // throw.
        this.baseEnumerator = ((IEnumerable)array).GetEnumerator();
      }

      public ADSValue Current
      {
        get
        {
          return ((ADSValue)(this.baseEnumerator.Current));
        }
      }

      object IEnumerator.Current
      {
        get
        {
          return this.baseEnumerator.Current;
        }
      }

      public bool MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      bool IEnumerator.MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      public void Reset()
      {
        this.baseEnumerator.Reset();
      }

      void IEnumerator.Reset()
      {
        this.baseEnumerator.Reset();
      }
    }
    #endregion
    
    #endregion
  }
}
