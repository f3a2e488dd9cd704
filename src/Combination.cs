/// <summary>
/// A choice of k items out of n, in order; Successor gives the next choice, or null after the last.
/// </summary>
public class Combination {

	private readonly int n;
	private readonly int k;
	private readonly int[] data;

	public Combination(int n, int k){
		this.n = n;
		this.k = k;
		data = new int[k];
		for (int i = 0; i < k; i++) {
			data [i] = i;
		}
	}

	private Combination(int n, int k, int[] data){
		this.n = n;
		this.k = k;
		this.data = data;
	}

	public string[] ApplyTo(string[] items){
		string[] result = new string[k];
		for (int i = 0; i < k; i++) {
			result [i] = items [data [i]];
		}
		return result;
	}

	public Combination Successor(){
		if (k == 0 || data [0] == n - k) {
			return null;
		}
		int[] next = (int[])data.Clone ();
		int i = k - 1;
		while (i > 0 && next [i] == n - k + i) {
			i--;
		}
		next [i]++;
		for (int j = i + 1; j < k; j++) {
			next [j] = next [j - 1] + 1;
		}
		return new Combination (n, k, next);
	}
}
