using UnityEngine;

public class Line : MonoBehaviour {
	/*
	 *  功能 ： 根据Point1和Point2显示一个线段
	 */

	public RectTransform line ;  //实际的线段
	public RectTransform Point1 ;//开始的点
	public RectTransform Point2 ;//结束的点

	private Vector2 Point1Vector2 ; //开始点的坐标
	private Vector2  Point2Vector2 ; //结束点的坐标
	void Start () {
		line.sizeDelta = new Vector2(Vector2.Distance(Point1.anchoredPosition,Point2.anchoredPosition),19f);
	}
	
	// Update is called once per frame
	void Update () {
		line.sizeDelta = new Vector2(Vector2.Distance(Point1.anchoredPosition,Point2.anchoredPosition),19f);
	}
}
