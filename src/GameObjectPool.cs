/*
 * Pools reusable objects in a stack that the constructor fills with initCount objects from the
 * factory. pop hands back the most recently pushed object, and push returns one for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameObjectPool<T> where T : class {
	
    public delegate T Func();

    private short initCount;
    private Func create_fn;
    private Stack<T> objects;

    public GameObjectPool(short count, Func fn) {
        initCount = count;
        create_fn = fn;
        objects = new Stack<T>(initCount);

        allocate();
    }

    public int Count { get { return objects.Count; } }

    void allocate() {

        for (int i = 0; i < initCount; ++i) {
            objects.Push(create_fn());
        }
    }
	
	void AddAllocate() {	
		objects.Push(create_fn());
	}

    public T pop() {
		// An empty pool makes one new object on demand, so pop never fails; after pops of 5 from a
		// pool of 3, two extra objects exist.
		if (objects.Count <= 0) AddAllocate();
        return objects.Pop();
    }


    public void push(T obj) {
        objects.Push(obj);
    }
}
