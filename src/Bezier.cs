/*
 * Evaluates a one-dimensional Bézier curve at t by summing each control value times its Bernstein
 * weight. The weights are built from float factorials, and the result is clamped to the range of
 * the values.
 */
using UnityEngine;

public class Bezier {
private Bezier(){}

public static float Evaluate(float t,params float[] values){
	float ans = 0;
	int n = values.Length - 1;
	for(int i=0;i<values.Length;i++){
		ans += values[i] * Mathf.Pow(t,i) * Mathf.Pow(1 - t, n - i) * Combination(n, i);
	}
	
	var maxValue = Mathf.Max (values);
	var minValue = Mathf.Min (values);
	
	return Mathf.Clamp (ans,minValue,maxValue);
}
public static float Combination(float a,float b){
	return Permutation (a, b) / Fact(b);
}
public static float Permutation(float a,float b){
	return Fact(a) / Fact(a - b);
}
public static float Fact(float v){
	float ans = 1;
	for(int i=2;i<=v;i++){
		ans *= i;
	}
	return ans;
}
}
