/*
 * A Bag owns an array and a count, and a View holds indices into such an array. Bag.Where
 * therefore builds a View over the same data, and Mutate through that View writes into the bag.
 * View.Where compacts its own index array in place, so call NewView first when the unfiltered
 * selection must stay usable.
 */
using System;

namespace cs.Blit
{
    public class View<T>
    {
        int tcount;
        T[] tdata;
        int icount;
        int[] idata;

        public View(T[] tdata, int tcount, int[] idata, int icount) { this.tdata = tdata; this.tcount = tcount; this.idata = idata; this.icount = icount; }
        public O Fold<O>(O initial, Func<O, T, O> fold) { for (int i = 0; i < icount; i++) { initial = fold(initial, tdata[idata[i]]); } return initial; }
        /// <summary>
        /// Passing indices are copied toward the front in order: indices 0, 2, 5 with only 2 and 5
        /// passing become 2, 5 with icount 2.
        /// </summary>
        public View<T> Where(Func<T, bool> filter) { int j = 0; for (int i = 0; i < icount; i++)  { if (filter(tdata[idata[i]]))  idata[j++] = idata[i]  ;  } icount = j; return this; }
        public View<T> Mutate(Func<T, T> transform) { for (int i = 0; i < icount; i++) tdata[idata[i]] = transform(tdata[idata[i]]); return this; }
        public Bag<O> Select<O>(Func<T, O> transform) { O[] outval = new O[icount]; for (int i = 0; i < icount; i++) { outval[i] = transform(tdata[idata[i]]); } return new Bag<O>(outval, icount); }
        public bool All(Func<T, bool> filter) { for (int i = 0; i < icount; i++) { if (!filter(tdata[idata[i]])) return false; } return true; }
        public View<T> ForEach(Action<T> action) { for (int i = 0; i < icount; i++) { action(tdata[idata[i]]); } return this; }
        /// <summary>
        /// True when at least one element passes; an empty view gives false.
        /// </summary>
        public bool Any(Func<T, bool> filter) { return !this.All(t => !filter(t)); }
        public Bag<T> NewBag() { T[] outvar = new T[icount]; for (int i = 0; i < icount; i++) { outvar[i] = tdata[idata[i]]; } return new Bag<T>(outvar, icount); }
        public View<T> NewView() { int[] outin = new int[icount]; for (int i = 0; i < icount; i++) { outin[i] = idata[i]; } return new View<T>(tdata, tcount, outin, icount); }
        /// <summary>
        /// Runs prologue, up to maxGroup elements, then epilogue for each group: 5 elements with
        /// maxGroup 2 give groups of 2, 2 and 1, and an empty view calls none of them.
        /// </summary>
        public View<T> ForeachGroup(int maxGroup, Action prologue, Action<T> mainbody, Action epilogue) { int i = 0; while (i < icount) { prologue(); for (int j = 0; i < icount && j < maxGroup; j++) { mainbody(tdata[idata[i]]); i++; } epilogue(); } return this; }

        public int Length { get { return icount; } }
    }

    public class Bag<T>
    {
        T[] tdata;
        int tcount;

        public Bag(params T[] data) { tdata = data; tcount = data.Length; }
        /// <summary>
        /// count may be below data.Length; only the first count elements take part in queries.
        /// </summary>
        public Bag(T[] data, int count) { tdata = data; tcount = count; }
        public O Fold<O>(O initial, Func<O, T, O> fold) { for (int i = 0; i < tcount; i++) { initial = fold(initial, tdata[i]); } return initial; }
        /// <summary>
        /// The returned View shares this bag's array, so changes made through it show up in the
        /// bag.
        /// </summary>
        public View<T> Where(Func<T, bool> filter) { int[] retvalue = new int[tcount]; int j = 0; for (int i = 0; i < tcount; i++) { if (filter(tdata[i])) { retvalue[j++] = i; } } return new View<T>(tdata, tcount, retvalue, j); }
        public Bag<O> Select<O>(Func<T,O> transform) { O[] outval = new O[tcount]; for (int i = 0; i < tcount; i++) { outval[i] = transform(tdata[i]); } return new Bag<O>(outval, tcount); }
        public Bag<T> Mutate(Func<T, T> transform) { for (int i = 0; i < tcount; i++) tdata[i] = transform(tdata[i]); return this; }
        public bool All(Func<T,bool> filter) { for (int i = 0; i < tcount; i++) { if (!filter(tdata[i])) return false; } return true; }
        public Bag<T> ForEach(Action<T> action) { for (int i = 0; i < tcount; i++) { action(tdata[i]); } return this; }
        public bool Any(Func<T, bool> filter) { return !this.All(t => !filter(t)); }
        public Bag<T> NewBag() { T[] outvar = new T[tcount]; for (int i = 0; i < tcount; i++) { outvar[i] = tdata[i]; } return new Bag<T>(outvar, tcount); }

        public int Length { get { return tcount; } }
    }
}
