/*
 * Sorts items of type T by one property's value, which is read through a PropertyDescriptor and
 * compared with the default comparer for that property's type. For descending order the sign of
 * each result is flipped. SetPropertyAndDirection lets one instance be pointed at another property
 * or direction instead of building a new one.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace EvviMex.DGV
{
	public class PropertyComparer<T> : IComparer<T>
	{
		private PropertyDescriptor propertyDescriptor;
		private int reverse;
		private IComparer comparer;
		public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
		{
			propertyDescriptor = property;
			// Builds Comparer<PropertyType> and reads its static Default property by reflection,
			// so boxed values from GetValue are ordered as their real type.
			Type type = typeof(Comparer<>).MakeGenericType(new Type[]{property.PropertyType});
			comparer =  (IComparer)type.InvokeMember("Default",System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public, null,null,null) ;
			SetListSortDirection(direction);
		}
		public int Compare(T x, T y)
		{
			return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
		}

		private void SetPropertyDescriptor(PropertyDescriptor descriptor)
		{
			propertyDescriptor = descriptor;
			Type type = typeof(Comparer<>).MakeGenericType(new Type[]{descriptor.PropertyType});
			comparer =  (IComparer)type.InvokeMember("Default",System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public, null,null,null) ;
		}
		private void SetListSortDirection(ListSortDirection direction)
		{
			// Ascending keeps the comparer's sign; every other direction multiplies it by -1.
			reverse = direction == ListSortDirection.Ascending ? 1: -1;
		}

		public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
		{
			SetPropertyDescriptor(descriptor);
			SetListSortDirection(direction);
		}
	}
}
